/*
 * Creates a dot for each titan slot, forwards their clicks through one OnClickPageDot event and
 * slides the dot row in and out of view. CleanUp unsubscribes and destroys the dots. The position
 * saved in Start is the base for Show and Hide, so Start must have run before either is called.
 */
using System;
using UnityEngine;

public class UITSPageDotManager : MonoBehaviour
{
    public Action<TitanData> OnClickPageDot;

    [SerializeField]
    private UITSPageDotController pageDotPrefab;

    private UITSPageDotController[] pageDotControllers;

    private Vector3 orgPosition;

    private void Start()
    {
        orgPosition = transform.localPosition;
    }

    public void Init(TitanSelectorSlotController[] titanSelectorSlotControllers)
    {
        // Dot i matches slot i, keeping the dot order the same as the slot order.
        pageDotControllers = new UITSPageDotController[titanSelectorSlotControllers.Length];

        for (var i = 0; i < titanSelectorSlotControllers.Length; i++)
        {
            pageDotControllers[i] = Instantiate(pageDotPrefab);
            pageDotControllers[i].transform.SetParent(transform);
            // Reset after reparenting so the dot's own Awake scaling starts from a unit parent
            // scale.
            pageDotControllers[i].transform.localScale = Vector3.one;
            pageDotControllers[i].OnClickPageDot += ClickPageDot;
            pageDotControllers[i].Init(titanSelectorSlotControllers[i]);
        }

        // Turning the grid on after all dots exist lays them out in one pass.
        GetComponent<UIGrid>().enabled = true;
    }

    public void Show()
    {
        Go.to(transform, 0.6f, new GoTweenConfig().localPosition(orgPosition).setEaseType(GoEaseType.SineOut));
    }

    public void Hide()
    {
        // Hidden position is 200 units below the saved one.
        Go.to(transform, 0.6f, new GoTweenConfig().localPosition(orgPosition + Vector3.down * 200).setEaseType(GoEaseType.SineIn));
    }

    public void CleanUp()
    {
        if (pageDotControllers != null)
        {
            for (var i = 0; i < pageDotControllers.Length; i++)
            {
                // Unsubscribing before Destroy keeps this manager's handler off the dot's event.
                pageDotControllers[i].OnClickPageDot -= ClickPageDot;

                Destroy(pageDotControllers[i].gameObject);
            }
        }

        // Null marks the state where UpdateAvailabilityColor and a repeated CleanUp do nothing.
        pageDotControllers = null;
    }

    public void UpdateAvailabilityColor()
    {
        if (pageDotControllers != null)
        {
            for (var i = 0; i < pageDotControllers.Length; i++)
                pageDotControllers[i].UpdateAvailabilityColor();
        }
    }

    private void ClickPageDot(TitanData titanData)
    {
        OnClickPageDot.SafeInvoke(titanData);
    }
}
