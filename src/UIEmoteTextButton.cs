/*
 * A clickable emote entry that carries an id and forwards its clicks to the callback set by Init.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIEmoteTextButton : MonoBehaviour, IPointerClickHandler
{
    [HideInInspector]
    public Text label;
    [HideInInspector]
    public Image image;

    public int id = -1;
    System.Action<UIEmoteTextButton> clickCallback;
    public bool isSmiley = false;


    void Awake() {
        label = GetComponentInChildren<Text>();
        // The Image comes from the first child only, while the label may come from this object or
        // any child.
        image = transform.GetChild(0).GetComponent<Image>();
    }

    public void Init(System.Action<UIEmoteTextButton> onClick) {
        clickCallback = onClick;
    }

    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData) {
        clickCallback.SafeInvoke(this);
    }

    #endregion
}
