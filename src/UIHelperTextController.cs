/*
 * Shows a short text at a world position that rises and fades out. Each Init first clears earlier
 * tweens on the transform and the text, so a new call restarts the effect cleanly.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHelperTextController : Singleton<UIHelperTextController>
{
    private RectTransform rectTransform;

    private Text text;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        text = GetComponentInChildren<Text>();
        text.color = new Color(1, 1, 1, 0);
    }

    public void Init(string text, Vector3 position)
    {
        Go.killAllTweensWithTarget(rectTransform);
        Go.killAllTweensWithTarget(this.text);

        this.text.text = text;
        this.text.color = Color.white;

        rectTransform.position = position;

        Go.to(rectTransform, 2, new GoTweenConfig()
            .anchoredPosition(Vector3.up * 50, true)
            .setEaseType(GoEaseType.BackOut));

        // The fade begins at 1.5 s and lasts 0.5 s, ending as the 2 s rise ends.
        Go.to(this.text, 0.5f, new GoTweenConfig()
            .colorProp("color", new Color(1, 1, 1, 0))
            .setDelay(1.5f));
    }
}
