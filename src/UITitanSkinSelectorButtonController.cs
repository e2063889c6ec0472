/*
 * Drives one skin button in the titan skin selector. Init stores the button's index, titan and
 * skin, sets the selection frame and checkmark, hides the button at zero alpha, and fills the icon
 * once the asset manager returns the titan icon. The owning manager then fades the button in or
 * out, toggles its frame and refreshes its checkmark. A click plays a sound and passes index,
 * titan and skin to OnButtonClicked. A fade-out with destroy moves the button out of its parent
 * and destroys it when the tween finishes.
 */
using UnityEngine;
using System;

public class UITitanSkinSelectorButtonController : MonoBehaviour {
    /// <summary>
    /// Assigned by the owner before Init and called on click with this button's index, titan and
    /// skin.
    /// </summary>
    public Action<int, TitanData, TitanSkinData> OnButtonClicked;

    [SerializeField] private Transform frameParentTransform;
    [SerializeField] private UI2DSprite titanSprite;
    [SerializeField] private UISprite selectedFrameSprite;
    [SerializeField] private UISprite spriteCheckmarkBackground;
    [SerializeField] private UISprite spriteCheckmark;

    private int buttonIndex;
    private TitanData titanData;
    private TitanSkinData skinData;

    #region Init Methods
    public void Init(int buttonIndex, TitanData titanData, TitanSkinData skinData, bool selected)
    {
        this.buttonIndex = buttonIndex;
        this.titanData = titanData;
        this.skinData = skinData;

        GetComponent<UIWidget>().depth = 1;
        // Selection is applied without animation so the frame starts in its final state, and alpha
        // is zeroed afterwards so nothing shows until FadeIn.
        ToggleSelection(selected, false);
        UpdateAvailabilityState();
        GetComponent<UIWidget>().alpha = 0f;

        // The icon arrives asynchronously, so it can appear after the button has already faded in.
        UIMappings.KAssetManager.GetAssets((manager) =>
        {
            manager.GetTitanIconAsync(titanData, (unitOrbIconController) =>
            {
                this.titanSprite.sprite2D = unitOrbIconController.GetTitanSkinSprite(skinData.skinID);
            });
        }, null);
    }
    #endregion

    #region Tween Methods
    public void FadeIn(float delay)
    {
        GetComponent<UIWidget>().alpha = 0f;
        Go.to(GetComponent<UIWidget>(), 0.05f, new GoTweenConfig().floatProp("alpha", 1f).setDelay(delay));
    }

    public void FadeOut(float delay, bool destroy)
    {
        if (destroy)
        {
            // Moves the button up to its grandparent, taking it out of its current parent before
            // the delayed destroy runs.
            transform.SetParent(transform.parent.parent);
            Go.to(GetComponent<UIWidget>(), 0.05f, new GoTweenConfig().floatProp("alpha", 0f).setDelay(delay).onComplete(OnFadeOutComplete));
        }
        else
        {
            Go.to(GetComponent<UIWidget>(), 0.05f, new GoTweenConfig().floatProp("alpha", 0f).setDelay(delay));
        }
    }
    #endregion

    public void ToggleSelection(bool toggleBool, bool animated)
    {
        // Stops any running frame colour tween so the new state replaces it instead of competing
        // with it.
        Go.killAllTweensWithTarget(selectedFrameSprite);

        Color endColor = toggleBool ? Color.white : new Color(1f, 1f, 1f, 0f);

        spriteCheckmarkBackground.spriteName = toggleBool ? "Selector_frame_gold" : "Selector_frame";

        if (animated)
        {
            Go.killAllTweensWithTarget(frameParentTransform);
            Go.killAllTweensWithTarget(selectedFrameSprite);

            if (toggleBool)
            {
                // Selecting pops the frame to 1.1 scale and eases it back to 1 over 0.2 seconds,
                // while deselecting snaps the scale to 1.
                frameParentTransform.localScale = Vector3.one * 1.1f;
                Go.to(frameParentTransform, 0.2f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.ExpoIn));
            }
            else
            {
                frameParentTransform.localScale = Vector3.one;
            }

            Go.to(selectedFrameSprite, 0.2f, new GoTweenConfig().colorProp("color", endColor));
        }
        else
        {
            selectedFrameSprite.color = endColor;
        }
    }

    public void UpdateAvailabilityState()
    {
        UISprite unlockStatusSprite = spriteCheckmark;
        // Unlocked only if the player owns this titan and its owned skins include this skin. The
        // key check comes first so a missing titan is never indexed.
        bool titanUnlocked = GameManager.instance.PlayerProfile.Model.OwnedTitans.ContainsKey(titanData) && GameManager.instance.PlayerProfile.Model.OwnedTitans[titanData].OwnedSkins.FindIndex(x => x.skin == skinData) > -1;

        spriteCheckmarkBackground.enabled = titanUnlocked;
        unlockStatusSprite.enabled = titanUnlocked;

        // Gold checkmark when this skin is the owned titan's selected skin, grey otherwise.
        unlockStatusSprite.spriteName = GameManager.instance.PlayerProfile.Model.OwnedTitans.ContainsKey(titanData) && GameManager.instance.PlayerProfile.Model.OwnedTitans[titanData].SelectedSkinInfo.skin == skinData ? "slidein_checkmark" : "slidein_checkmark-grey";
    }

    void OnClick()
    {
        TitanAudioManager.GetMainMenuAudio().uiButtonSelect.Play();
        OnButtonClicked.SafeInvoke(buttonIndex, titanData, skinData);
    }

    #region Handler Methods

    private void OnFadeOutComplete(AbstractGoTween tween)
    {
        Destroy(gameObject);
    }
    #endregion

    void OnDestroy()
    {
        if(titanSprite.sprite2D != null)
        {
            titanSprite.sprite2D = null;
        }
    }
}
