/*
 * Plays a socket effect each time an orb is cast, timed to the cooldown length. Blue smoke and
 * embers fade in, two twirling smoke layers rise from below into place, and two crackle images
 * flash at set points. Awake records the back smoke's designed position as the target for both
 * layers and drops them to y = -200. Start shrinks the object to near-zero scale until the first
 * cast restores it. Alpha fades run as coroutines over alphaCurve, while movement and flashes use
 * Go tweens.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OrbSocketAnimationController : MonoBehaviour
{

    [SerializeField]
    private Graphic embers;
    [SerializeField]
    private Graphic risingBlueSmoke;
    [SerializeField]
    private Graphic twirlingSmokeBack;
    [SerializeField]
    private Graphic twirlingSmokeFront;
    [SerializeField]
    private Image crackle1;
    [SerializeField]
    private Image crackle2;

    [SerializeField]
    private Graphic[] allGraphics;

    [SerializeField]
    private AnimationCurve alphaCurve;
    [SerializeField]
    private AnimationCurve flashCurve;

    private RectTransform twirlingRectBack;
    private RectTransform twirlingRectFront;

    /// <summary>
    /// Replaced by each OrbWasCast call's cooldown; the fade, rise and flash timings all derive
    /// from it.
    /// </summary>
    private float animDuration = 5;
    private Vector2 twirlingEndPosition = Vector2.zero;

    private bool firstRun = true;

    void Awake()
    {
        twirlingRectBack = twirlingSmokeBack.GetComponent<RectTransform>();
        twirlingRectFront = twirlingSmokeFront.GetComponent<RectTransform>();
        // Both smoke layers later rise to this one position, taken from the back layer.
        twirlingEndPosition = twirlingRectBack.anchoredPosition;
        twirlingRectBack.anchoredPosition = new Vector2(0, -200);
        twirlingRectFront.anchoredPosition = new Vector2(0, -200);
    }

    void Start()
    {
        float smallScale = 0.001f;
        // At 0.001 scale the socket is effectively invisible until the first cast.
        transform.localScale = new Vector3(smallScale, smallScale, smallScale);
    }

    public void OrbWasCast(float cooldownTime)
    {
        if (firstRun)
        {
            transform.localScale = Vector3.one;
            firstRun = false;
        }
        animDuration = cooldownTime;
        // Smoke and embers finish fading in at 55 % of the cooldown; a 4-second cooldown gives 2.2
        // seconds.
        StartCoroutine(FadeUpAlphaByColor(risingBlueSmoke.material, animDuration * 0.55f, new Color(0.5f, 0.5f, 0.5f, 0.35f)));
        StartCoroutine(FadeUpAlphaByFloat(embers.material, animDuration * 0.55f, 0.5f));
        StartCoroutine(DoManaFlashes());
        HandleSmoke();
    }

    private void HandleSmoke()
    {
        // Resetting to the bottom first makes every cast restart the rise from the same place.
        twirlingRectBack.anchoredPosition = new Vector2(0, -200);
        twirlingRectFront.anchoredPosition = new Vector2(0, -200);

        // The rise lasts 1.5 times the cooldown while the fade-in lasts the full cooldown, so the
        // smoke is fully visible before it stops moving.
        Go.to(twirlingRectBack, animDuration * 1.5f, new GoTweenConfig().vector2Prop("anchoredPosition", twirlingEndPosition, false).setEaseType(GoEaseType.CubicOut));
        StartCoroutine(FadeUpAlphaByColor(twirlingSmokeBack.material, animDuration, new Color(0.5f, 0.5f, 0.5f, 0.5f)));
        Go.to(twirlingRectFront, animDuration * 1.5f, new GoTweenConfig().vector2Prop("anchoredPosition", twirlingEndPosition, false).setEaseType(GoEaseType.CubicOut));
        StartCoroutine(FadeUpAlphaByColor(twirlingSmokeFront.material, animDuration, new Color(0.5f, 0.5f, 0.5f, 0.5f)));
    }

    /// <summary>
    /// With a 5-second cooldown the flashes come at 1, 4, 4.5 and 4.75 seconds after the cast,
    /// because the second wait is the cooldown minus 2.
    /// </summary>
    private IEnumerator DoManaFlashes()
    {
        crackle1.color = crackle2.color = new Color(1, 1, 1, 0);
        yield return new WaitForSeconds(1);
        FadeSpriteColor(crackle2, true, 0.1f);
        yield return new WaitForSeconds(animDuration - 2);
        FadeSpriteColor(crackle1, true, 0.1f);
        yield return new WaitForSeconds(0.5f);
        FadeSpriteColor(crackle2, true, 0.1f);
        yield return new WaitForSeconds(0.25f);
        FadeSpriteColor(crackle1, true, 0.1f);
    }

    /// <summary>
    /// A flash first tweens the image to opaque white; on completion it calls itself with backDown
    /// false and half the duration to fade back out. A 0.1-second flash therefore fades out over
    /// 0.05 seconds.
    /// </summary>
    private void FadeSpriteColor(Image img, bool backDown, float flashDur)
    {
        Color color = Color.white;
        Color endColor = color;
        endColor.a = 0;
        if (backDown)
        {
            Go.to(img, flashDur, new GoTweenConfig().colorProp("color", color, false).setEaseCurve(flashCurve)).setOnCompleteHandler(s =>
                {
                    FadeSpriteColor(img, false, flashDur * 0.5f);
                });
        }
        else
        {
            Go.to(img, flashDur, new GoTweenConfig().colorProp("color", endColor, false).setEaseCurve(flashCurve));
        }
    }

    IEnumerator FadeUpAlphaByFloat(Material target, float duration, float targetAlpha)
    {
        float t = 0;

        // t advances by the frame's share of the duration, so the loop takes about that many
        // seconds, and alphaCurve maps progress to the blend amount.
        while (t < 1)
        {
            float current = alphaCurve.Evaluate(t);
            float targetValue = Mathf.Lerp(0, targetAlpha, current);
            target.SetFloat("_Alpha", targetValue);
            t += Time.deltaTime / duration;
            yield return null;
        }
        target.SetFloat("_Alpha", 1);
    }

    IEnumerator FadeUpAlphaByColor(Material target, float duration, Color targetColor)
    {
        float t = 0;
        Color endColor = targetColor;
        // The fade starts from transparent white and is set exactly to targetColor once the loop
        // ends.
        Color startColor = new Color(1, 1, 1, 0);

        while (t < 1)
        {
            float current = alphaCurve.Evaluate(t);
            Color targetValue = Color.Lerp(startColor, endColor, current);
            target.SetColor("_TintColor", targetValue);
            t += Time.deltaTime / duration;
            yield return null;
        }
        target.SetColor("_TintColor", endColor);
    }
}
