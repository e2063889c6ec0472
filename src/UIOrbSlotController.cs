using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One card slot of the orb panel, for the unit or spell card at one hand index. A dealt card shows
/// its icon, name and mana cost; its icon fills up until the card is ready, and from then on it can
/// be dragged onto a lane hot spot, which plays it. A card dropped on no lane, or that cannot be
/// played there, goes back to its slot; the helper text tells why where it is mana or targets.
/// </summary>
public class UIOrbSlotController : MonoBehaviour
{
    [SerializeField]
    private Image imageIcon;

    [SerializeField]
    private Text textName;

    [SerializeField]
    private Text textCost;

    [SerializeField]
    private OrbSocketAnimationController socketAnimation;

    public OrbType orbType { get; private set; }
    public int handIndex { get; private set; }

    private UIOrbDragController orbDragController;
    private Orb orb;
    private double spawnTime;
    private double readyTime;
    private bool isIconSet;

    public void Init(OrbType orbType, int handIndex)
    {
        this.orbType = orbType;
        this.handIndex = handIndex;
        orb = null;
        Show(false);
    }

    public void SpawnOrb(Orb orb, double readyTime)
    {
        this.orb = orb;
        this.readyTime = readyTime;
        spawnTime = NetworkSingleTon<TimeManager>.instance.networkTime;
        isIconSet = false;

        orbDragController.ResetPosition();
        textName.text = orb.data.localizedName;
        textCost.text = orb.cost.ToString();
        imageIcon.fillAmount = 0;
        Show(true);
    }

    public void ApplyTextSizeParams(TextParams tp)
    {
        textName.resizeTextForBestFit = tp.useBestFit;
        textName.resizeTextMinSize = tp.minSize;
        textName.resizeTextMaxSize = tp.maxSize;
    }

    /// <summary>
    /// Called by the orb panel once a frame after its Init.
    /// </summary>
    public void ManualUpdate()
    {
        if (orb == null)
        {
            orbDragController.SetIsDraggable(false);
            return;
        }

        // The icon sets load after the first cards are dealt; the icon comes once they are there.
        if (!isIconSet)
            isIconSet = SetIcon();

        double now = NetworkSingleTon<TimeManager>.instance.networkTime;
        imageIcon.fillAmount = readyTime > spawnTime ? (float)((now - spawnTime) / (readyTime - spawnTime)) : 1;
        orbDragController.SetIsDraggable(now >= readyTime);

        // While the card is over a lane, that lane (or all lanes for a spell on every lane) is lit,
        // with the cross-hairs of the units or cannons a spell would hit.
        if (orbDragController.isDragStarted && orbDragController.currentLaneHotSpot != null)
        {
            UnitSpellData unitSpell = orb.data as UnitSpellData;
            orbDragController.SetActivateLaneEffect(true,
                unitSpell != null && unitSpell.lanes == LaneTargetType.All,
                unitSpell != null ? unitSpell.playerTarget : PlayerTargetType.None,
                orb.data is CannonSpellData);
        }
    }

    void Awake()
    {
        orbDragController = GetComponentInChildren<UIOrbDragController>();
        Show(false);
    }

    void OnEnable()
    {
        orbDragController.EndDrag += OnEndDrag;
    }

    void OnDisable()
    {
        orbDragController.EndDrag -= OnEndDrag;
    }

    void OnEndDrag(PointerEventData eventData)
    {
        UILaneHotSpotController laneHotSpot = orbDragController.currentLaneHotSpot;
        if (laneHotSpot != null && orb != null)
        {
            if (InterfaceIngame.ActivateOrb(PlayerManager.GetLocalPlayer(), handIndex, orbType, orb.orbID, laneHotSpot.laneID))
            {
                // The slot stays empty until the next card is dealt into it; its socket smoulders
                // for the wait.
                socketAnimation.OrbWasCast(orbType == OrbType.Unit ? InterfaceStaticData.gameSettings.unitOrbCoolDown : InterfaceStaticData.gameSettings.spellOrbCoolDown);
                orb = null;
                orbDragController.ResetPosition();
                Show(false);
                return;
            }

            string reason = null;
            UnitSpellData unitSpell = orb.data as UnitSpellData;
            if (InterfaceIngame.GetPlayerStat(PlayerStatType.Mana).CurrentValue < orb.cost)
                reason = StringID.INGAME_NOT_ENOUGH_MANA;
            else if (unitSpell != null && unitSpell.requiresTargets && !orb.IsOrbAllowed(laneHotSpot.laneID))
                reason = unitSpell.playerTarget == PlayerTargetType.Enemy ? StringID.INGAME_NO_ENEMY_TARGETS
                    : unitSpell.playerTarget == PlayerTargetType.Friendly ? StringID.INGAME_NO_FRIENDLY_TARGETS : StringID.INGAME_NO_TARGETS;
            if (reason != null)
                UIHelperTextController.instance.Init(Strings.Get(reason), orbDragController.transform.position);
        }
        orbDragController.ResetPosition();
    }

    /// <summary>
    /// Units take their icon from the titan's set (ancients from theirs), spells from the spell
    /// set; false while that set is not loaded.
    /// </summary>
    private bool SetIcon()
    {
        UIOrbPanelController panel = Singleton<UIOrbPanelController>.instance;
        UIOrbIconController icons = orbType == OrbType.Spell ? panel.spellOrbIconController
            : orb.data.orbIsAncient ? panel.ancientOrbIconController : panel.unitOrbIconController;
        if (icons == null)
            return false;

        imageIcon.sprite = icons.GetSprite(orb.orbID);
        return true;
    }

    /// <summary>
    /// An empty slot shows nothing; its drawn parts are off.
    /// </summary>
    private void Show(bool isShown)
    {
        imageIcon.enabled = isShown;
        textName.enabled = isShown;
        textCost.enabled = isShown;
    }
}
