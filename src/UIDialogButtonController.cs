/*
 * One dialog button. It shows a label, registers that label with the UITextRefresher on the
 * UIGameController singleton, greys its background while pressed and reports its id through
 * OnButtonClick when clicked. OnDestroy unregisters the label.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIDialogButtonController : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Action<int> OnButtonClick;

    [SerializeField]
    private Sprite spriteNormal;

    [SerializeField]
    private Sprite spriteBlue;

    [SerializeField]
    private Image imageBackground;

    [SerializeField]
    private Text textButton;

    private int id;

    private bool applicationQuit;

    public void Init(string text, int id)
    {
        // Id 0, the first button the dialog builds, gets the blue sprite.
        this.imageBackground.sprite = id == 0 ? this.spriteBlue : this.spriteNormal;
        this.textButton.text = text;
        this.id = id;

        Singleton<UIGameController>.instance.GetComponent<UITextRefresher>().Add(this.textButton);
    }

#region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        this.OnButtonClick.SafeInvoke(id);
    }

#endregion

#region IPointerDownHandler implementation

    public void OnPointerDown(PointerEventData eventData)
    {
        this.imageBackground.color = Color.grey;
    }

#endregion

#region IPointerUpHandler implementation

    public void OnPointerUp(PointerEventData eventData)
    {
        // Pointer up restores white whether or not a click follows.
        this.imageBackground.color = Color.white;
    }

#endregion

    private void OnDestroy()
    {
        this.OnButtonClick = null;
        // Skips unregistering when no UIGameController is found in the scene.
        if (FindObjectOfType<UIGameController>() == null)
        {
            return;
        }
        Singleton<UIGameController>.instance.GetComponent<UITextRefresher>().Remove(this.textButton);
    }
}
