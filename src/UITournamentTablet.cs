/*
 * Animates one tournament tablet: after a short wait it reveals the tablet model with a spin and
 * fades in its label, then dims the tablet unless it is the last one shown. RevealAgain lifts that
 * dimming. Awake hides the model and makes the label transparent so that Show starts from nothing.
 */
using UnityEngine;
using System.Collections;

public class UITournamentTablet : MonoBehaviour
{
    [SerializeField]
    private GameObject tabletModel;

    [SerializeField]
    private UISprite fadeLayer;
    [SerializeField]
    private UISprite fadeGradient;

    [SerializeField]
    private UILabel lbl;

    private Animator anim;

    private Color offWhite = new Color(1.00f, 0.98039216f, 0.8666667f);

    void Awake()
    {
        anim = tabletModel.GetComponentInChildren<Animator>();
        if (tabletModel)
        {
            tabletModel.transform.localRotation = Quaternion.identity;
            tabletModel.SetActive(false);
        }
        lbl.color = new Color(offWhite.r, offWhite.g, offWhite.b, 0f);
    }

    public void Show( bool isJamesLast )
    {
        StartCoroutine(TweenShow(isJamesLast));
    }

    private IEnumerator TweenShow(bool isJamesLast)
    {
        float fadeDur = 0.4f;
        // fadeDur also sets the later timings: 0.2 seconds for the label pop and colour tweens,
        // 0.4 for the fade layer and 0.8 for darkening the label.
        yield return new WaitForSeconds(fadeDur);

        float rotationDur = 0.45f;
        tabletModel.SetActive(true);
        Go.to(tabletModel.transform, rotationDur, new GoTweenConfig().localRotation(Vector3.up * 180f).setEaseType(GoEaseType.BackOut));
        anim.SetTrigger("play");

        float timeUntilFade = 1.55f;

        TitanAudioManager.GetMainMenuAudio().tournamentUnlockTablet.Play();

        yield return new WaitForSeconds(rotationDur);

        // Doubling the scale before tweening to 1 gives the label a pop-in. The tween ends at
        // scale 1 whatever the scale was before.
        lbl.transform.localScale *= 2f;
        Go.to(lbl.transform, fadeDur * 0.5f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut));
        Go.to(lbl, fadeDur*0.5f, new GoTweenConfig().colorProp("color", offWhite).setEaseType(GoEaseType.ExpoOut));
        Go.to(fadeGradient, fadeDur * 0.5f, new GoTweenConfig().colorProp("color", offWhite));

        // Dimming starts 0.4 + 0.45 + 1.55 = 2.4 seconds after Show.
        yield return new WaitForSeconds(timeUntilFade);

        if (!isJamesLast)
        {
            float fadeAlpha = 0.75f;
            Go.to(fadeLayer, fadeDur, new GoTweenConfig().colorProp("color", new Color(1f, 1f, 1f, fadeAlpha)));
            // Dimmed text keeps 30% of each colour channel at full alpha.
            Color fadedText = new Color(offWhite.r * 0.3f, offWhite.g * 0.3f, offWhite.b * 0.3f, 1f);
            Go.to(lbl, fadeDur*2f, new GoTweenConfig().colorProp("color", fadedText).setEaseType(GoEaseType.ExpoOut));
        }
    }

    public void RevealAgain()
    {
        // Takes the fade layer and label back to their fully revealed colours.
        Go.to(fadeLayer, 0.4f, new GoTweenConfig().colorProp("color", Color.clear));
        Go.to(lbl, 0.4f, new GoTweenConfig().colorProp("color", offWhite).setEaseType(GoEaseType.ExpoOut));
    }
}
