using System.Collections;
using UnityEngine;

/// <summary>
/// The match HUD: the game scene's uGUI canvas and the owner of its parts. The parts are set up for
/// the match when the first HUD call of the match arrives (InterfaceIngameUI), come in when the
/// match starts (InGameEvents.OnGameStarted) and the orb icons are loaded, and go out when it is
/// over (InGameEvents.OnGameOver); once they are out the HUD is hidden.
/// </summary>
[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(UITextRefresher))]
public class UIGameController : Singleton<UIGameController>
{
    public UIEmotesPanelController emotesPanel;
    public UISpecialOrbController manaPotionButton;
    public UISpecialOrbController titanPowerButton;
    public UICannonManager uiCannonManager;

    [SerializeField]
    private UIMatchMakingRatingController localRating;

    [SerializeField]
    private UIMatchMakingRatingController remoteRating;

    [SerializeField]
    private UIPingIndicatorController pingIndicator;

    [SerializeField]
    private UIFlyingManaCrystalManager flyingManaCrystals;

    private bool isInited;
    private Coroutine loadingOrbIcons;

    public RectTransform GetRectTransform()
    {
        return transform as RectTransform;
    }

    public Canvas GetCanvas()
    {
        return GetComponent<Canvas>();
    }

    /// <summary>
    /// Once a match, after the players are made and before any card, stat or cool-down reaches the
    /// HUD. The orb icon sets start loading; the cards take their icons once they are there.
    /// </summary>
    public void OnGameInit()
    {
        if (isInited)
            return;
        isInited = true;

        GetComponent<UITextRefresher>().Init();
        Singleton<UIManaBarController>.instance.Init();
        Singleton<UIPizzaHPController>.instance.Init();
        manaPotionButton.OnGameInit();
        titanPowerButton.OnGameInit();
        localRating.Init(PlayerManager.GetLocalPlayer().settings);
        remoteRating.Init(PlayerManager.GetRemotePlayer().settings);
        flyingManaCrystals.Init(InterfaceStaticData.gameSettings.manaPotionEffect);

        UIOrbPanelController orbPanel = Singleton<UIOrbPanelController>.instance;
        if (orbPanel.gameObject.activeInHierarchy)
            loadingOrbIcons = orbPanel.StartCoroutine(orbPanel.LoadOrbIcons());
    }

    /// <summary>
    /// The mana potion has been drunk: the mana crystal shines and crystals fly to the mana bar.
    /// </summary>
    public void ActivateManaCrystal()
    {
        Singleton<UIManaBarController>.instance.ActivateManaBoost();
        flyingManaCrystals.Activate();
    }

    void OnEnable()
    {
        InGameEvents.OnGameStarted += OnGameStarted;
        InGameEvents.OnGameOver += OnGameOver;
    }

    void OnDisable()
    {
        InGameEvents.OnGameStarted -= OnGameStarted;
        InGameEvents.OnGameOver -= OnGameOver;
    }

    void OnGameStarted()
    {
        OnGameInit();
        StartCoroutine(CoAnimateIn());
    }

    /// <summary>
    /// A tutorial shows the village health and the special buttons only where its rules say so (its
    /// stories may bring them in later). The titan power shows its icon from the titan's icon set.
    /// </summary>
    IEnumerator CoAnimateIn()
    {
        yield return loadingOrbIcons;
        CoreGameTutorialController tutorial = Singleton<CoreGameTutorialController>.instance;

        Singleton<UILaneHotSpotManager>.instance.MatchUILaneHotSpotWithGameCamera();
        Singleton<UIOrbPanelController>.instance.AnimateIn();
        Singleton<UIManaBarController>.instance.AnimateIn(InterfaceIngame.GetPlayerStat(PlayerStatType.Mana).CurrentValue);
        if (!tutorial.isTutorial || tutorial.data.rules.showVillageHP)
            Singleton<UIPizzaHPController>.instance.AnimateIn();
        emotesPanel.Init();
        localRating.AnimateIn();
        remoteRating.AnimateIn();
        pingIndicator.gameObject.SetActive(true);
        if (!tutorial.isTutorial || tutorial.data.rules.showManaBundle)
            manaPotionButton.AnimateIn(true);
        if (!tutorial.isTutorial || tutorial.data.rules.showTitanPower)
            titanPowerButton.AnimateIn(true);
    }

    void OnGameOver(GameResults results)
    {
        Singleton<UIOrbPanelController>.instance.AnimateOut();
        Singleton<UIPizzaHPController>.instance.AnimateOut();
        if (manaPotionButton.gameObject.activeInHierarchy)
            manaPotionButton.AnimateOut();
        if (titanPowerButton.gameObject.activeInHierarchy)
            titanPowerButton.AnimateOut();
        StartCoroutine(CoHide());
    }

    /// <summary>
    /// The special buttons are the last to leave: 3 s, then a 1 s slide.
    /// </summary>
    IEnumerator CoHide()
    {
        yield return new WaitForSeconds(5f);
        gameObject.SetActive(false);
    }
}
