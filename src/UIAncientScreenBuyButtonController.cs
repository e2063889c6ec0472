/*
 * Floats a button over one door's unit anchor on the ancient screen, shows the unit's name and
 * optional stats, and passes clicks to a callback. Awake caches the follow component, which Init
 * then uses, so Init must run after Awake. Clicks reach the callback only while the button is
 * clickable. OnPurchaseComplete turns clicking off and fades the panel out.
 */
using UnityEngine;
using System;

public class UIAncientScreenBuyButtonController : MonoBehaviour
{
    [SerializeField]
    private UILabel lblUnitName;
    [SerializeField]
    private UILabel lblCurrencyCost;
    [SerializeField]
    private UILabel lblIngameCost;
    [SerializeField]
    private UILabel lblIngameHP;
    [SerializeField]
    private UISprite spriteIngameCost;
    [SerializeField]
    private UISprite spriteHP;

    public AncientUnit ancientUnit;

    [SerializeField]
    private Vector3 anchorOffset = new Vector3(0f, -0.1f, 0.0f);
    [SerializeField]
    private UIPanel panel;
    [SerializeField]
    private bool showStats = false;

    [HideInInspector]
    public int index = -1;

    private System.Action<UIAncientScreenBuyButtonController> clickAction;
    private bool isClickable = true;
    private UIFollowTargetController followController;

    void Awake()
    {
        followController = GetComponent<UIFollowTargetController>();
    }

    public void Init(AncientUnit ancientUnit, int index, System.Action<UIAncientScreenBuyButtonController> onClick)
    {
        TitanAudioManager.GetMainMenuAudio().ancientScreenButtonAppear.Play(0.0f);
        this.ancientUnit = ancientUnit;
        this.index = index;
        // index must be a valid position in the screen controller's doors array. The follow target
        // is that door's anchor, seen through the ancient screen camera.
        followController.Init(FindObjectOfType<UIAncientScreenController>().doors[this.index].unitAnchor.transform, anchorOffset, FindObjectOfType<AncientScreenCamFOV>().GetComponent<Camera>());
        SetLabels();
        clickAction = onClick;
    }

    public void OnPurchaseComplete(bool wasPurchased)
    {
        // Whether or not the purchase happened, the button stops taking clicks and fades to alpha
        // 0 over 0.4 seconds.
        isClickable = false;
        Go.to(panel, 0.4f, new GoTweenConfig().floatProp("alpha", 0.0f).setEaseType(GoEaseType.ExpoOut));
    }

    public void SetClickable(bool clickable)
    {
        isClickable = clickable;
    }

    private void SetLabels()
    {
        lblUnitName.text = ancientUnit.unitData.localizedName;
        // The cost label shows the select-unit text, not a price.
        lblCurrencyCost.text = Strings.Get(StringID.ANCIENT_UNIT_SCREEN_SELECT_UNIT);

        if (showStats)
        {
            lblIngameCost.text = ancientUnit.unitData.orbCost.ToString();
            // Health is read at level 0.
            lblIngameHP.text = ancientUnit.unitData.GetStatValueBasedOnLevel(0, DestructibleStatType.Health).ToString();
        }
        else
        {
            // With showStats off, both stat labels and their icons are hidden.
            lblIngameCost.enabled = false;
            lblIngameHP.enabled = false;
            spriteIngameCost.enabled = false;
            spriteHP.enabled = false;
        }
    }

    private void OnClick()
    {
        if (isClickable)
        {
            clickAction(this);
        }
    }
}
