/*
 * Per-unit overlay holding HP dots, a crosshair and floating text feedback. The manager's
 * Subscribe calls Init with the unit. Init positions the HP dots from the unit's static offsets,
 * mirrors them for a remote player, and sets the follower on the unit's transform. Awake must have
 * cached the HP manager and follower first. ManualUpdate spins an active crosshair.
 */
using UnityEngine;
using UnityEngine.UI;
using Magic;

public class UIUnitController : Poolable
{
    public UnitController unitController {get ; private set;}
    public uGUIFollowGameObject followGameObject { get; private set;}

    private UIUnitHPManager unitHPManager;
    /// <summary>
    /// The Y offset is scaled by this on top of allScaleMultiplier; an offset of 1 gives 1 × 1.8 ×
    /// 44 = 79.2.
    /// </summary>
    private float heightMultiplier = 1.8f;
    /// <summary>
    /// Converts static offsets to UI units; an X offset of 0.5 becomes 22.
    /// </summary>
    private float allScaleMultiplier = 44f;
    
    [SerializeField] private RectTransform hpTransform;
    [SerializeField] private RectTransform crosshairTransform;
    [SerializeField] private Image imageCrosshairBackground;

    [SerializeField] private Text textFeedback;

    void Start()
    {
        InGameEvents.OnGameOver += InGameEvents_OnGameOver;
    }

    void InGameEvents_OnGameOver (GameResults obj)
    {
        ToggleCrosshairs(false);
        InGameEvents.OnGameOver -= InGameEvents_OnGameOver;
    }

    void OnDestroy()
    {
        InGameEvents.OnGameOver -= InGameEvents_OnGameOver;
    }

    public void Init(UnitController unitController)
    {
        this.unitController = unitController;

        unitHPManager.Init();

        // A remote unit's dot row is mirrored on X so it reads from the other side.
        unitHPManager.transform.localScale = unitController.player.isLocalPlayer ? Vector3.one : new Vector3(-1,1,1) ;
        var pos = new Vector3();
        pos.x = InterfaceStaticData.GetUnitData(unitController.unitID).HpDotsOffsetX * allScaleMultiplier ; 
        pos.y = InterfaceStaticData.GetUnitData(unitController.unitID).HpDotsOffsetY * heightMultiplier * allScaleMultiplier;
    
        // The offset is flipped too, so a remote unit's dots sit on the opposite side; ScaleToLane
        // below does not flip it.
        if(unitController.player.isLocalPlayer==false)pos.x *= -1;

        hpTransform.localPosition = pos;
        followGameObject.SetObjectToFollow(unitController.transform, Vector3.zero);
        crosshairTransform.gameObject.SetActive(false);

        imageCrosshairBackground.color = unitController.player.isLocalPlayer ? Globals.playerColorLocal : Globals.playerColorRemote;
        textFeedback.text = string.Empty;
        textFeedback.enabled = false;
    }

    public void ToggleCrosshairs(bool toggleBool)
    {
        crosshairTransform.gameObject.SetActive(toggleBool);
        if(toggleBool && !crosshairTransform.gameObject.activeSelf)
        {
            crosshairTransform.localScale = Vector3.one * 2f;
            Go.to(crosshairTransform, 0.3f, new GoTweenConfig().scale(1f).setEaseType(GoEaseType.BackOut).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
        }
    }

    public void ScaleToLane(UnitController unitController)
    {
        var pos = new Vector3();
        pos.x = InterfaceStaticData.GetUnitData(unitController.unitID).HpDotsOffsetX * allScaleMultiplier ; 
        pos.y = InterfaceStaticData.GetUnitData(unitController.unitID).HpDotsOffsetY * heightMultiplier * allScaleMultiplier;

        hpTransform.localPosition = pos;
        followGameObject.SetObjectToFollow(unitController.transform, Vector3.zero);
    }

    public void UpdateHitPoints(int current, int max)
	{
        // Dots are dimmed while the unit is underground.
        unitHPManager.SetHP(current, max, unitController.player.isLocalPlayer, !unitController.behaviourController.isUnderground);
	}

    public void RemoveHitPoints()
    {
        // A zero HP count makes the manager remove every dot, and the follower is detached.
        unitHPManager.SetHP(0,0, unitController.player.isLocalPlayer);
        followGameObject.SetObjectToFollow(null, Vector3.zero);
    }

    public void ManualUpdate()
    {
        if(crosshairTransform.gameObject.activeSelf)
            crosshairTransform.Rotate(Vector3.forward * Time.unscaledDeltaTime * 100f);
    }

    #region Poolable Implementation

    public override void ResetPoolable(){}

    #endregion

    #region Text Feedback

    public void ShowTextFeedback(string text, bool local)
    {
        textFeedback.enabled = true;
        textFeedback.GetComponent<Outline>().effectColor = local ? Globals.playerColorLocal : Globals.playerColorRemote;

        // Kills earlier tweens first so repeated feedback restarts cleanly instead of stacking.
        Go.killAllTweensWithTarget(textFeedback.rectTransform);
        Go.killAllTweensWithTarget(textFeedback);

        textFeedback.text = text;
        textFeedback.color = Color.white;

        textFeedback.rectTransform.localPosition = hpTransform.localPosition;
        // The text rises 50 units over 2 s; the fade below starts at 1.5 s and lasts 0.5 s, so
        // both end together.
        Go.to(textFeedback.rectTransform, 2f, new GoTweenConfig().anchoredPosition(Vector3.up * 50f, true).setEaseType(GoEaseType.BackOut));
        Go.to(textFeedback, 0.5f, new GoTweenConfig().colorProp("color", new Color(1,1,1,0), false).setDelay(1.5f));
    }

    #endregion

    #region Init

    /// <summary>
    /// Caches the child HP manager and the follower before Init can use them.
    /// </summary>
    void Awake()
    {
        unitHPManager = GetComponentInChildren<UIUnitHPManager>();
        followGameObject = GetComponent<uGUIFollowGameObject>();

        textFeedback.text = string.Empty;
        textFeedback.enabled = false;
    }

    #endregion
}
