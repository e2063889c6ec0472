/*
 * Lifts one UI element above the rest for a tutorial step. SetFocus finds a
 * UIChargeTokenController child to pulse, adds a Canvas and a GraphicRaycaster once, shows the
 * text box, bobs the arrow and raises the child particle renderers. It then sets show, so that
 * Update keeps the canvas on top. RemoveFocus undoes these visual changes, and CleanUp removes the
 * added components.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITutorialFocusElementController : MonoBehaviour
{
    private Canvas canvas;

    private GraphicRaycaster rayCaster;

    [SerializeField]
    private GameObject textBoxGameObject;

    [SerializeField]
    private GameObject continueBtnGameObject;

    [SerializeField]
    private Image imageArrow;

    [SerializeField]
    private Text textTutorial;

    [SerializeField]
    private Text textTap;

    private GameObject targetObject;

    private Vector3 arrowDefaultPosition;

    private Vector3 targetObjectDefaultScale;

    private Color defaultTextColor;

    private bool show;

    private Coroutine coroutineAnimateTapToContinue;

    public void SetFocus(string text, bool tapToContinue, Vector3? arrowPosition)
    {
        // Searched until found; if no token exists, each SetFocus searches again.
        if (targetObject == null)
        {
            UIChargeTokenController tokenController = this.GetComponentInChildren<UIChargeTokenController>();
            if (tokenController != null)
            {
                targetObject = tokenController.gameObject;
                targetObjectDefaultScale = targetObject.transform.localScale;
            }
        }

        if (canvas == null)
        {
            // A Canvas on this object lets it sort on its own, and the GraphicRaycaster lets its
            // graphics receive pointer events under that canvas.
            canvas = gameObject.AddComponent<Canvas>();
            rayCaster = gameObject.AddComponent<GraphicRaycaster>();
        }

        if (coroutineAnimateTapToContinue != null)
        {
            StopCoroutine(coroutineAnimateTapToContinue);
        }

        if (textTap != null)
        {
            textTap.color = new Color(defaultTextColor.r, defaultTextColor.g, defaultTextColor.b, 0f);
            textTap.text = Strings.Get(StringID.TUT_TAP_TO_CONTINUE);
            if (tapToContinue)
            {
                coroutineAnimateTapToContinue = StartCoroutine(CoAnimateTapToContinue());
            }
        }

        if (targetObject != null)
        {
            // Resetting to the captured scale first keeps repeated calls from compounding; the
            // config pulses between 1× and 1.5× every 0.6 s.
            targetObject.transform.localScale = targetObjectDefaultScale;
            Go.to(targetObject.transform, 0.6f, new GoTweenConfig()
                .scale(targetObjectDefaultScale * 1.5f)
                .setEaseType(GoEaseType.QuadInOut)
                .setIterations(-1, GoLoopType.PingPong)
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
        }

        textBoxGameObject.SetActive(true);
        textTutorial.text = text;

        if (continueBtnGameObject != null)
        {
            continueBtnGameObject.SetActive(tapToContinue);
        }

        if (imageArrow != null)
        {
            if (arrowPosition != null)
            {
                // The cast drops z: (120, -40, 5) becomes anchored (120, -40).
                imageArrow.rectTransform.anchoredPosition = (Vector2)arrowPosition.Value;
            }
            else
            {
                imageArrow.rectTransform.anchoredPosition = arrowDefaultPosition;
            }

            Go.to(imageArrow.rectTransform, 0.5f, new GoTweenConfig()
                .anchoredPosition3D(imageArrow.rectTransform.up * 25, true)
                .setIterations(-1, GoLoopType.PingPong)
                .setEaseType(GoEaseType.QuadInOut)
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
        }

        // Passing true includes inactive children.
        ParticleSystem[] particleSystems = this.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particleSystems.Length; i++)
        {
            // Order 1001 on "UI Overlay" puts particles one step above the canvas's 1000, so they
            // draw over the focused element.
            particleSystems[i].GetComponent<Renderer>().sortingLayerName = "UI Overlay";
            particleSystems[i].GetComponent<Renderer>().sortingOrder = 1001;
        }

        show = true;
    }

    public void RemoveFocus()
    {
        show = false;
        // Needs an earlier SetFocus, which creates the canvas.
        canvas.overrideSorting = false;
        textBoxGameObject.SetActive(false);

        if (imageArrow != null)
        {
            Go.killAllTweensWithTarget(imageArrow.rectTransform);
        }

        ParticleSystem[] particleSystems = this.GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particleSystems.Length; i++)
        {
            // Returns particles to "UI Particles" at order 0.
            particleSystems[i].GetComponent<Renderer>().sortingLayerName = "UI Particles";
            particleSystems[i].GetComponent<Renderer>().sortingOrder = 0;
        }

        if (coroutineAnimateTapToContinue != null)
        {
            StopCoroutine(coroutineAnimateTapToContinue);
        }

        if (targetObject != null)
        {
            Go.killAllTweensWithTarget(targetObject.transform);
            targetObject.transform.localScale = targetObjectDefaultScale;
        }
    }

    public void CleanUp()
    {
        if (rayCaster != null)
        {
            // The raycaster goes first because GraphicRaycaster requires a Canvas. Once both are
            // destroyed, canvas compares null again and the next SetFocus adds fresh ones.
            Destroy(rayCaster);
        }

        if (canvas != null)
        {
            Destroy(canvas);
        }
    }

    private void Awake()
    {
        // Hidden until SetFocus.
        textBoxGameObject.SetActive(false);

        if (imageArrow != null)
        {
            // Defaults are captured before any SetFocus moves them.
            arrowDefaultPosition = imageArrow.rectTransform.anchoredPosition;
        }

        if (textTap != null)
        {
            defaultTextColor = textTap.color;
        }
    }

    private void Update()
    {
        // Reapplied on any frame where the values differ while show is set, instead of relying on
        // a single setup in SetFocus.
        if (show && (canvas.sortingOrder != 1000 || !canvas.overrideSorting))
        {
            canvas.sortingOrder = 1000;
            canvas.sortingLayerName = "UI Overlay";
            canvas.overrideSorting = true;
        }
    }

    /// <summary>
    /// Same timing as the overlay prompt: a 4 s unscaled wait, then alpha 1 over 1 s and 0.4 over
    /// 1.5 s, repeating until stopped.
    /// </summary>
    private System.Collections.IEnumerator CoAnimateTapToContinue()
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
