/*
 * Builds and removes the skin buttons for one titan slot. ActivateSkinSelection creates one hidden
 * button per skin, ordered by selectorSortIndex and laid out in the grid. ToggleSkinButtons fades
 * the buttons and background in or out, and DeactivateSkinSelection fades out and destroys them.
 * isActivated guards creation, teardown and toggling, so a second activation is ignored until
 * deactivation. Init must supply the selector controller before any click, because clicks are
 * forwarded to it and only an accepted click moves the selection frames.
 */
using UnityEngine;
using System.Linq;

public class UITitanSkinSelectorButtonManager : MonoBehaviour {
    [SerializeField] private UITitanSkinSelectorButtonController skinSelectorButtonPrefab;
    [SerializeField] private UIGrid grid;
    [SerializeField] private UISprite backgroundSprite;
    [SerializeField] private EnvelopContent backgroundEnvelop;

    private UITitanSelectorController uiTitanSelectorController;
    /// <summary>
    /// Starts empty rather than null so the loops do nothing before the first activation, and is
    /// reset to empty after teardown.
    /// </summary>
    private UITitanSkinSelectorButtonController[] skinButtons = new UITitanSkinSelectorButtonController[0];
    private bool isActivated;
    private bool isShown;

    #region Init Methods

    public void Init(UITitanSelectorController uiTitanSelectorController)
    {
        this.uiTitanSelectorController = uiTitanSelectorController;
    }
    #endregion

    public void ActivateSkinSelection(TitanSelectorSlotController titanSlotController)
    {
        if (isActivated)
        {
            return;
        }

        CreateButtons(titanSlotController);

        isActivated = true;
    }

    public void DeactivateSkinSelection()
    {
        if (!isActivated)
        {
            return;
        }

        FadeOutAndDestroyButtons();

        backgroundSprite.gameObject.SetActive(false);

        isActivated = false;
    }

    #region Custom Methods
    public void ToggleSkinButtons()
    {
        // The sound is picked from the state before the flip: closing plays the back sound and
        // opening plays the open sound.
        if(isShown)
        {
            TitanAudioManager.GetMainMenuAudio().uiButtonSubback.Play();
        } else
        {
            TitanAudioManager.GetMainMenuAudio().uiButtonSub.Play();
        }

        ToggleSkinButtons(!isShown);
    }

    public void ToggleSkinButtons(bool toggleBool)
    {
        if (!isActivated)
        {
            return;
        }

        // Updated before the fades, which all start with zero delay.
        isShown = toggleBool;

        if (isShown)
        {
            for (int i = 0; i < skinButtons.Length; i++)
            {
                skinButtons[i].FadeIn(0f);
            }
            backgroundSprite.gameObject.SetActive(true);
        }
        else
        {
            for (int i = 0; i < skinButtons.Length; i++)
            {
                skinButtons[i].FadeOut(0f, false);
            }
            backgroundSprite.gameObject.SetActive(false);
        }
    }

    public void UpdateLockedIcons()
    {
        if (skinButtons != null)
        {
            for (int i = 0; i < skinButtons.Length; i++)
            {
                skinButtons[i].UpdateAvailabilityState();
            }
        }
    }

    #endregion

    #region Helper Methods

    void Awake()
    {
        // The background stays hidden until the buttons are first shown.
        backgroundSprite.gameObject.SetActive(false);
    }

    private TitanSkinData[] SortSkinsByIndex(TitanSkinData[] inputArray)
    {
        // OrderBy is stable, so skins with equal indices keep their source order. For example,
        // indices 2, 0, 2 become 0, 2, 2, with the two 2s in their original order.
        var newArray = new System.Collections.Generic.List<TitanSkinData>(inputArray);

        var sortedArray = newArray.OrderBy(x => x.selectorSortIndex).ToArray();

        return sortedArray;
    }
    #endregion

    #region Button Methods
    private void CreateButtons(TitanSelectorSlotController titanSlotController)
    {
        var sortedArray = SortSkinsByIndex(titanSlotController.titanData.skins);

        skinButtons = new UITitanSkinSelectorButtonController[sortedArray.Length];

        for (int i = 0; i < sortedArray.Length; i++)
        {
            skinButtons[i] = Instantiate(skinSelectorButtonPrefab);
            skinButtons[i].transform.SetParent(grid.transform);
            // SetParent keeps world scale by default, so the local scale is reset to 1 under the
            // grid.
            skinButtons[i].transform.localScale = Vector3.one;

            // The handler is set before Init so that every click reaches ButtonClicked.
            skinButtons[i].OnButtonClicked = ButtonClicked;
            // The button starts selected when its skin is the slot's current model skin.
            skinButtons[i].Init(i, titanSlotController.titanData, sortedArray[i], sortedArray[i] == titanSlotController.modelController.titanSkinData);
        }

        // The new children are laid out first, then the background is resized to envelop them.
        grid.Reposition();

        backgroundEnvelop.Execute();

        // This matches the buttons, which are left at zero alpha by Init.
        isShown = false;
    }
    #endregion

    #region Destroy Methods
    private void FadeOutAndDestroyButtons()
    {
        for (int i = 0; i < skinButtons.Length; i++)
        {
            // The handler is cleared so that buttons still fading out cannot report clicks.
            skinButtons[i].OnButtonClicked = null;
            skinButtons[i].FadeOut(0f, true);
        }

        // The array is emptied at once, while each fading button destroys itself when its tween
        // ends.
        skinButtons = new UITitanSkinSelectorButtonController[0];
    }
    #endregion

    #region Handlers
    private void ButtonClicked(int buttonIndex, TitanData titanData, TitanSkinData titanSkinData)
    {
        // If the selector controller rejects the skin, the selection frames stay unchanged.
        if (!uiTitanSelectorController.SkinButtonClicked(titanData, titanSkinData))
        {
            return;
        }

        for (int i = 0; i < skinButtons.Length; i++)
        {
            // Only the clicked index gets the selection frame, and all changes are animated.
            skinButtons[i].ToggleSelection(buttonIndex == i, true);
        }
    }

    #endregion
}
