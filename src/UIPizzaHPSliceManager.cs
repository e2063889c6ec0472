/*
 * Drives one health bar made of pizza slices, an HP number, a fill bar, a damage glow and a
 * critical-HP pulse. Init splits the starting HP evenly into bands, one per slice. SetHP plays the
 * damage and critical effects and stores the new value. UpdatePizzaHP then clamps it, writes the
 * text and updates every slice. It reports whether any slice broke, which the HP controller uses
 * to trigger its pop.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPizzaHPSliceManager : MonoBehaviour
{
    [SerializeField]
    UIPizzaHPSliceController[] slices;

    [SerializeField]
    Text textHP;

    [SerializeField]
    Image backgroundGlow;

    [SerializeField]
    Image backgroundProgress;

    [SerializeField]
    Image backgroundCritical;

    int startingHP;
    int currentHP;

    public void Init(int startingHP)
    {
        currentHP = this.startingHP = startingHP;

        // With startingHP 100 and 4 slices, sliceHP is 25, so slice i covers i*25 to i*25+25
        // (slice 0 gets 0 to 25, slice 3 gets 75 to 100).
        float sliceHP = (float)startingHP / (float)slices.Length;
        for (int i = 0; i < slices.Length; ++i)
        {
            slices[i].Init((float)i * sliceHP + sliceHP, (float)i * sliceHP);

        }

        UpdatePizzaHP();

        if(backgroundGlow != null)
        {
            // The damage glow starts fully transparent and only shows when SetHP sees HP go down.
            backgroundGlow.color = new Color(1, 1, 1, 0);
        }
    }

    public bool SetHP(int hp)
    {

        // diff is positive only on damage. Healing or an unchanged value skips the glow.
        int diff = currentHP - hp;
        if( backgroundGlow != null && diff > 0)
        {
            Go.killAllTweensWithTarget(backgroundGlow);
            // Alpha is 0.4 per HP lost, and the fade lasts 0.2 s plus 0.1 s per HP. A 2 HP hit
            // starts at alpha 0.8 and fades over 0.4 s.
            backgroundGlow.color = new Color(1, 1, 1, 0.4f * (float)diff);
            Go.to(backgroundGlow, 0.2f + 0.1f * (float)diff, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 0)));
        }
        currentHP = hp;
        if( backgroundProgress != null)
        {
            // The fill is the share of starting HP left, e.g. 30 of 100 gives 0.3. It uses the
            // value before UpdatePizzaHP clamps it to zero.
            backgroundProgress.fillAmount = (float)currentHP / (float)startingHP;
        }

        // Checking that the image is still disabled starts the looping pulse only once. Later hits
        // at critical HP do not add more tweens.
        if(hp <= InterfaceStaticData.gameSettings.criticalHp && backgroundCritical.enabled == false)
        {
            backgroundCritical.enabled = true;
            Color c = backgroundCritical.color;
            Color c2 = c;
            c2.a = 0;
            backgroundCritical.color = c2;
            // The tween runs from transparent to the image's own colour and loops forever in
            // ping-pong.
            Go.to(backgroundCritical, 0.4f, new GoTweenConfig().colorProp("color", c).setIterations(-1, GoLoopType.PingPong));
        }

        return UpdatePizzaHP();
    }

    bool UpdatePizzaHP()
    {
        // Negative HP is shown and passed to the slices as 0.
        if( currentHP <= 0)
        {
            currentHP = 0;
        }

        textHP.text = currentHP.ToString();

        // Forces the text to rebuild now so the new number appears in this frame's layout.
        textHP.Rebuild(CanvasUpdate.Prelayout);
        bool broke = false;
        // Every slice is updated even after one reports a break, so all sprites stay in step with
        // the HP.
        for (int i = 0; i < slices.Length; ++i )
        {
            if( slices[i].SetHP(currentHP) )
            {
                broke = true;
            }
        }

        return broke;

    }


}
