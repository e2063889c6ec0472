/*
 * Shows the two players' health as pizza bars that slide in and out from above the screen. Init
 * sizes the local and remote slice managers from each player's initial Health stat. SetHP then
 * sends each new value to one of them. When that update makes a slice break, the whole panel pops
 * in scale. isShown tracks the slide state so a tutorial HP change can bring the panel in on its
 * own.
 */
using UnityEngine;

public class UIPizzaHPController : Singleton<UIPizzaHPController> {

    RectTransform rectTransform;
    bool isShown;

    [SerializeField]
    UIPizzaHPSliceManager local;
    [SerializeField]
    UIPizzaHPSliceManager remote;


    public void Init()
    {
        // Each bar takes its player's initial Health value as its full amount, so Init must run
        // before the first SetHP.
        local.Init(PlayerManager.GetLocalPlayer().stats.GetStat(PlayerStatType.Health).InitialValue);
        remote.Init(PlayerManager.GetRemotePlayer().stats.GetStat(PlayerStatType.Health).InitialValue);
    }

    public void AnimateIn()
    {
        // Killing running tweens first stops an unfinished slide-out from fighting this slide-in;
        // AnimateOut does the same in reverse.
        Go.killAllTweensWithTarget(rectTransform);
        Go.to(rectTransform, 0.4f, new GoTweenConfig().vector2Prop("anchoredPosition", Vector2.zero).setEaseType(GoEaseType.CircOut));
        TitanAudioManager.GetCoreGameAudio().healthBarSwooshIn.Play();
        isShown = true;

    }

    public void AnimateOut()
    {
        Go.killAllTweensWithTarget(rectTransform);
        Go.to(rectTransform, 0.2f, new GoTweenConfig().vector2Prop("anchoredPosition", Vector2.up * 500f).setEaseType(GoEaseType.CircIn));
        isShown = false;
    }

    public void SetHP(int hp,  bool isLocal, bool isInit)
    {

        // Slides the panel in on a real HP change (not an init call) while it is hidden, but only
        // in a tutorial whose rules have showVillageHP off.
        if(!isShown && !isInit && CoreGameTutorialController.instance.isTutorial && !CoreGameTutorialController.instance.data.rules.showVillageHP)
        {
            AnimateIn();
        }
        if( local == null)
        {
            return;
        }
        
        
        bool hpBroke = false;

        // isLocal picks the bar; the manager returns true only when this change hid at least one
        // slice.
        if (isLocal)
        {
            hpBroke = local.SetHP(hp);
        }
        else
        {
            hpBroke = remote.SetHP(hp);
        }

        if(hpBroke)
        {
            // Jumps to 1.5x scale and eases back to 1 over 0.7 s as a hit pulse.
            transform.GetComponent<RectTransform>().localScale = Vector3.one * 1.5f;
            Go.to(transform.GetComponent<RectTransform>(), 0.7f,new GoTweenConfig().scale(1).setEaseType(GoEaseType.ExpoOut));
        }

    }

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        // Starts 500 units above its anchor, the same off-screen spot AnimateOut returns it to.
        rectTransform.anchoredPosition = Vector2.up * 500f;
    }

}
