/*
 * Shows a focus overlay with a background that fades in, a text box that drops into place, an
 * optional bobbing arrow and a tap prompt that pulses after a delay. Show animates these from
 * defaults captured in Awake. Hide deactivates the object and stops the arrow motion and the
 * prompt coroutine. A static hide time shared by all instances lets a Show that comes within 0.1
 * seconds of any Hide skip the background fade.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIFocusOverlayController : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance, so one overlay's Hide decides whether another's Show fades in.
    /// </summary>
    private static float lastTimeHidden;

    [SerializeField]
    private RawImage background;

    [SerializeField]
    private RectTransform textBoxTransform;

    [SerializeField]
    private Image imageArrow;

    [SerializeField]
    private Text textBox;

    [SerializeField]
    private Text textTap;

    [SerializeField]
    private bool onlyMoveArrow;

    private Vector3 textBoxDefaultPosition;

    private Vector3 arrowDefaultPosition;

    private Color defaultTextColor;

    private Color defaultBackgroundColor;

    /// <summary>
    /// True between Show and Hide.
    /// </summary>
    public bool isActive { get; private set; }

    private Coroutine coroutineAnimateTapToContinue;

    public void Show(string text, bool tap, float vertOffset, Vector3? position = null)
    {
        this.gameObject.SetActive(true);
        isActive = true;

        // Stops a prompt loop left from an earlier Show, so two pulse loops do not overlap.
        if (coroutineAnimateTapToContinue != null)
        {
            StopCoroutine(coroutineAnimateTapToContinue);
        }

        textBox.text = text;

        if (textTap != null)
        {
            // The prompt starts invisible and stays at alpha 0 unless tap is set.
            textTap.color = new Color(defaultTextColor.r, defaultTextColor.g, defaultTextColor.b, 0f);
            textTap.text = Strings.Get(StringID.TUT_TAP_TO_CONTINUE);
            if (tap)
            {
                coroutineAnimateTapToContinue = StartCoroutine(CoAnimateTapToContinue());
            }
        }

        if (textBoxTransform != null)
        {
            // The text box starts 15 units above its target and is configured to settle in 0.25 s;
            // with vertOffset 40 it moves from default + 55 to default + 40.
            textBoxTransform.anchoredPosition = textBoxDefaultPosition + (Vector3.up * (15 + vertOffset));
            Go.to(textBoxTransform, 0.25f, new GoTweenConfig()
                .anchoredPosition(textBoxDefaultPosition + (Vector3.up * vertOffset))
                .setEaseType(GoEaseType.BackOut)
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
        }

        if (position.HasValue)
        {
            // With onlyMoveArrow, only the arrow goes to the world position, is raised 15 local
            // units and is set to bob 25 units along its up axis. Otherwise the whole overlay
            // moves and the arrow resets to its captured anchored position.
            if (onlyMoveArrow && imageArrow != null)
            {
                imageArrow.transform.position = position.Value;
                imageArrow.transform.localPosition += (Vector3.up * 15);
                Go.to(imageArrow.rectTransform, 0.5f, new GoTweenConfig()
                    .localPosition(imageArrow.transform.up * 25, true)
                    .setIterations(-1, GoLoopType.PingPong)
                    .setEaseType(GoEaseType.QuadInOut)
                    .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
            }
            else
            {
                transform.position = position.Value;
                if (imageArrow != null)
                {
                    imageArrow.rectTransform.anchoredPosition = arrowDefaultPosition;
                    Go.to(imageArrow.rectTransform, 0.5f, new GoTweenConfig()
                        .anchoredPosition3D(imageArrow.rectTransform.up * 25, true)
                        .setIterations(-1, GoLoopType.PingPong)
                        .setEaseType(GoEaseType.QuadInOut)
                        .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
                }
            }

            if (imageArrow != null)
            {
                Go.killAllTweensWithTarget(imageArrow);
                // The arrow turns transparent and is configured to fade to white after a 0.25 s
                // delay, as the text box settles.
                imageArrow.color = new Color(1, 1, 1, 0f);
                Go.to(imageArrow, 0.25f, new GoTweenConfig()
                    .colorProp("color", Color.white)
                    .setDelay(0.25f)
                    .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
            }
        }

        // Null or empty text deactivates every direct child, leaving only this object's RawImage
        // background visible.
        bool showText = !string.IsNullOrEmpty(text);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(showText);
        }

        // Compares against the last hide: hidden at 10.00 and shown at 10.05 gives 0.05, so the
        // background appears at full colour instead of fading in from alpha 0.
        if (Time.time - lastTimeHidden > 0.1f)
        {
            background.color = new Color(defaultBackgroundColor.r, defaultBackgroundColor.g, defaultBackgroundColor.b, 0f);
            Go.to(background, 0.25f, new GoTweenConfig()
                .colorProp("color", defaultBackgroundColor)
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
        }
        else
        {
            background.color = defaultBackgroundColor;
        }
    }

    public void Hide()
    {
        if (imageArrow != null)
        {
            Go.killAllTweensWithTarget(imageArrow.rectTransform);
        }

        gameObject.SetActive(false);

        isActive = false;
        // Read by the next Show of any instance.
        lastTimeHidden = Time.time;

        if (coroutineAnimateTapToContinue != null)
        {
            StopCoroutine(coroutineAnimateTapToContinue);
        }
    }

    private void Awake()
    {
        if (imageArrow != null)
        {
            arrowDefaultPosition = imageArrow.rectTransform.anchoredPosition;
        }

        // Replaces the inspector value with this object's own RawImage.
        background = GetComponent<RawImage>();
        defaultBackgroundColor = background.color;

        if (textBoxTransform != null)
        {
            textBoxDefaultPosition = textBoxTransform.anchoredPosition;
        }

        if (textTap != null)
        {
            defaultTextColor = textTap.color;
        }
    }

    private void OnDestroy()
    {
        if (imageArrow != null)
        {
            Go.killAllTweensWithTarget(imageArrow.rectTransform);
        }
    }

    /// <summary>
    /// Waits 4 unscaled seconds, then repeats a 2.5 s cycle: alpha 1 over 1 s, then 0.4 over 1.5 s.
    /// unscaledDeltaTime keeps it running when the time scale is zero, and it runs until stopped.
    /// </summary>
    private IEnumerator CoAnimateTapToContinue()
    {
        float uncscaledTime = 0;
        uncscaledTime = 4;
        while (uncscaledTime > 0)
        {
            uncscaledTime -= Time.unscaledDeltaTime;

            yield return null;
        }

        Color color = defaultTextColor;
        while (true)
        {
            color.a = 1;
            Go.to(textTap, 1, new GoTweenConfig()
                .colorProp("color", color)
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));

            uncscaledTime = 1;
            while (uncscaledTime > 0)
            {
                uncscaledTime -= Time.unscaledDeltaTime;

                yield return null;
            }

            color.a = 0.4f;
            Go.to(textTap, 1.5f, new GoTweenConfig()
                .colorProp("color", color)
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));

            uncscaledTime = 1.5f;
            while (uncscaledTime > 0)
            {
                uncscaledTime -= Time.unscaledDeltaTime;

                yield return null;
            }
        }
    }
}
