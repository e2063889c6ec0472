/*
 * Draws one navigation dot per titan slot, showing the titan's icon and an ownership checkmark
 * that is coloured when that titan is the selected one. Each frame it reads the slot's scroll
 * position and scales the dot, fades its highlight and switches its glow particles by how close
 * the slot is to centre. A click plays a UI sound and reports the slot's titan through
 * OnClickPageDot. Init must run before Update, since Update reads the slot controller.
 */
using System;
using UnityEngine;

public class UITSPageDotController : MonoBehaviour
{
    public Action<TitanData> OnClickPageDot;

    private TitanSelectorSlotController slotController;

    [SerializeField]
    private UISprite frameSprite;
    [SerializeField]
    private UISprite frameActiveSprite;
    [SerializeField]
    private UISprite checkmarkSprite;
    [SerializeField]
    private UISprite checkmarkBackgroundSprite;
    [SerializeField]
    private UISprite checkmarkBackgroundActiveSprite;
    [SerializeField]
    private UI2DSprite titanSprite;

    private ParticleSystem glowParticles;

    private Vector3 dotNormalScale;
    private Vector3 dotHighlightScale;
    private float pageDotScaleFactor = 0.75f;

    private void Awake()
    {
        // Setup stuff for the glow anim
        glowParticles = GetComponentInChildren<ParticleSystem>();
        var emission = glowParticles.emission;
        emission.enabled = false;

        dotNormalScale = Vector3.one * pageDotScaleFactor;
        // Normal scale is 0.75 on each axis and the highlight scale is 0.9.
        dotHighlightScale = dotNormalScale * 1.2f;
    }

    public void Init(TitanSelectorSlotController slotController)
    {
        this.slotController = slotController;

        UIMappings.KAssetManager.GetAssets(manager =>
        {
            manager.GetTitanIconAsync(slotController.titanData, icons =>
            {
                    // Always shows skin sprite 0, whatever skin is equipped.
                    titanSprite.sprite2D = icons.GetTitanSkinSprite(0);
            });
            
        }, null);

        UpdateAvailabilityColor();
    }

    public void UpdateAvailabilityColor()
    {
        if (GameManager.instance.PlayerProfile.Model.OwnedTitans.ContainsKey(slotController.titanData))
        {
            checkmarkSprite.enabled = true;
            checkmarkBackgroundActiveSprite.enabled = true;
            checkmarkBackgroundSprite.enabled = true;
            // Owned titans get a checkmark whose sprite name depends on whether the titan is the
            // player's current selection.
            checkmarkSprite.spriteName = GameManager.instance.PlayerProfile.Model.SelectedTitan.Titan.titanData == slotController.titanData ? "slidein_checkmark" : "slidein_checkmark-grey";
        }
        else
        {
            checkmarkSprite.enabled = false;
            checkmarkBackgroundActiveSprite.enabled = false;
            checkmarkBackgroundSprite.enabled = false;
        }
    }

    /// <summary>
    /// Receives the click message NGUI dispatches by method name.
    /// </summary>
    private void OnClick()
    {
        TitanAudioManager.GetMainMenuAudio().uiButtonSelect.Play();

        OnClickPageDot.SafeInvoke(slotController.titanData);
    }

    private void Update()
    {
        var pos = slotController.transform.parent.localPosition;
        var pos2 = slotController.transform.localPosition;

        // Make the selected page dot larger
        var selectedAmount = Mathf.Abs(pos.x + pos2.x) / 4f;

        //Fade highlight halow according to scroll
        frameActiveSprite.alpha = checkmarkBackgroundActiveSprite.alpha = 1 - selectedAmount;
        // At 0.5 the scale is halfway, 0.825; Vector3.Lerp clamps t, so values above 1 stay at
        // 0.75.
        transform.localScale = Vector3.Lerp(dotHighlightScale, dotNormalScale, selectedAmount);

        // Get rid of particles as soon as we stop hovering
        ParticleSystem.EmissionModule emission = glowParticles.emission;
        // Glow emits only while selectedAmount is below 0.2, a combined offset under 0.8.
        emission.enabled = selectedAmount < 0.2f;
    }
}
