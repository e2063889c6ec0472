/*
 * Shows one emote, either a sprite or a text, by scaling this object in, bouncing an inner target,
 * and scaling it out again after displayDuration. Reset runs before every display, so a new emote
 * cancels the one already on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIEmoteDisplayer : MonoBehaviour
{
    [SerializeField]
    private float displayDuration;
    [SerializeField]
    private Image image;
    [SerializeField]
    private Text label;

    private RectTransform rt;

    [SerializeField]
    private RectTransform bounceTarget;
    [SerializeField]
    private GameObject smileyParent, textParent;

    private GoTweenConfig cfgIn, cfgOut;
    private GoEaseType easeIn = GoEaseType.Linear, easeOut = GoEaseType.Linear;
    private float tweenOutDuration = 0.4f, tweenInDuration = 0.2f;


    void Awake()
    {
        rt = GetComponent<RectTransform>();
        cfgIn = new GoTweenConfig()
            .scale(1, false)
            .setEaseType(easeIn);
        cfgOut = new GoTweenConfig()
            .scale(0, false)
            .setEaseType(easeOut);

        // It starts invisible and inactive until a Display call.
        rt.localScale = Vector3.zero;
        gameObject.SetActive(false);
    }

    public void DisplaySmiley(Sprite smiley) {

        Reset();

        textParent.SetActive(false);
        smileyParent.SetActive(true);

        image.sprite = smiley;
        gameObject.SetActive(true);
        Show();
    }

    public void DisplayText(string text) {
        Reset();

        smileyParent.SetActive(false);
        textParent.SetActive(true);

        label.text = text;
        gameObject.SetActive(true);
        Show();
    }

    void Reset() {
        Go.killAllTweensWithTarget(rt);
        Go.killAllTweensWithTarget(bounceTarget);
        rt.localScale = Vector3.zero;
        // Deactivating also stops any earlier Hide coroutine, so an old timer cannot close the new
        // emote; the Display methods reactivate the object before Show starts a fresh one.
        gameObject.SetActive(false);
    }

    void Show() {
        // Only after the scale-in completes does bounceTarget overshoot to 1.3 and settle back to
        // 1, taking 0.2 seconds for each step.
        Go.to(rt, tweenInDuration, cfgIn).setOnCompleteHandler((c) => {
            Go.to(bounceTarget, 0.2f, new GoTweenConfig().scale(1.3f, false).setEaseType(GoEaseType.BounceOut).onComplete((f => {
                Go.to(bounceTarget, 0.2f, new GoTweenConfig().scale(1, false).setEaseType(GoEaseType.SineOut));
            })));
        });
        StartCoroutine(Hide());

    }

    IEnumerator Hide() {
        // Total time on screen is displayDuration plus the 0.4 second scale-out, and the 0.2
        // second scale-in overlaps the wait.
        yield return new WaitForSeconds(displayDuration);
        Go.to(rt, tweenOutDuration, cfgOut);
        yield return new WaitForSeconds(tweenOutDuration);
        gameObject.SetActive(false);
    }
}
