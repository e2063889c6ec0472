/*
 * Shows a dialog with a title, a body and one button per given text, and reports the clicked
 * button's index. Init activates the box and builds buttons whose clicks reach OnButtonClick.
 * OnButtonClick fires OnDialogButtonClick and then calls Close, which hides the box, destroys the
 * buttons and clears the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIDialogBoxController : MonoBehaviour
{
    public Action<int> OnDialogButtonClick;

    [SerializeField]
    private Text textTitle;

    [SerializeField]
    private Text textBody;

    [SerializeField]
    private Transform buttonParent;

    [SerializeField]
    private UIDialogButtonController dialogButtonPrefab;

    private UIDialogButtonController[] buttons;

    public void Init(string title, string body, params string[] buttonTexts)
    {
        gameObject.SetActive(true);

        this.textTitle.text = title;
        this.textBody.text = body;

        CreateButtons(buttonTexts);
    }

    public void Close()
    {
        gameObject.SetActive(false);

        if (buttons != null)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                Destroy(buttons[i].gameObject);
            }
            buttons = null;
        }
        // Clearing the callback keeps a listener set for this dialog from firing for the next one.
        this.OnDialogButtonClick = null;
    }

    private void CreateButtons(string[] buttonTexts)
    {
        // Button ids are array indices, so the first text gets id 0.
        buttons = new UIDialogButtonController[buttonTexts.Length];
        for (int i = 0; i < buttonTexts.Length; i++)
        {
            buttons[i] = Instantiate(dialogButtonPrefab);

            // SetParent keeps world placement by default, so scale and z are reset to sit flat in
            // the parent at scale one.
            buttons[i].transform.SetParent(buttonParent);

            RectTransform rect = buttons[i].GetComponent<RectTransform>();
            rect.localScale = Vector3.one;
            Vector3 pos = rect.localPosition;
            pos.z = 0;
            rect.localPosition = pos;

            buttons[i].OnButtonClick = OnButtonClick;
            buttons[i].Init(buttonTexts[i], i);
        }
    }

    private void OnButtonClick(int id)
    {
        // Fires before Close, because Close clears OnDialogButtonClick.
        this.OnDialogButtonClick.SafeInvoke(id);
        Close();
    }
}
