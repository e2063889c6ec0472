/*
 * A singleton that runs the orb bar. It assigns slots to unit or spell orbs, slides the bar on and
 * off screen, routes each spawned orb to its slot, and loads the icon prefabs. Init must run
 * before LateUpdate begins calling each slot's ManualUpdate. Awake places the bar 500 units below
 * its anchor, and AnimateIn tweens it back up to zero.
 */
using AssetBundles;
using System.Collections;
using UnityEngine;

public class UIOrbPanelController : Singleton<UIOrbPanelController>
{
    [SerializeField]
    private UIOrbSlotController[] uiOrbs;

    [SerializeField]
    private UISpecialOrbController[] specialOrbs;

    bool isInited;

    public UIOrbIconController unitOrbIconController { get; private set; }
    public UIOrbIconController spellOrbIconController { get; private set; }

    public UIOrbIconController ancientOrbIconController { get; private set; }

    #region Public


    public void Init(int numUnitOrbs, int numSpellOrbs)
    {
        // Slots are split in array order. The first numUnitOrbs slots become unit slots with hand
        // index i, and the rest become spell slots counting from 0. For example, with 4 unit orbs,
        // slot 5 becomes spell index 1.
        for (int i = 0; i < uiOrbs.Length; i++)
        {
            if (i < numUnitOrbs)
            {
                uiOrbs[i].Init(OrbType.Unit, i);
            }
            else
            {
                uiOrbs[i].Init(OrbType.Spell, i - numUnitOrbs);
            }
        }

        isInited = true;
    }

    public void AnimateIn()
    {
        // For an AI player the bar is switched off rather than animated in.
        if (PlayerManager.GetLocalPlayer().isAI)
        {
            gameObject.SetActive(false);
            return;
        }
        Go.to(GetComponent<RectTransform>(),
                0.4f,
                new GoTweenConfig().vector2Prop("anchoredPosition", Vector2.zero)
            );
        TitanAudioManager.GetCoreGameAudio().orbBarSwooshIn.Play();
    }

    public void AnimateOut()
    {
        Go.to(GetComponent<RectTransform>(),
                0.4f,
                new GoTweenConfig().vector2Prop("anchoredPosition", Vector2.up * -500f)
            );
    }

    public void SpawnOrb(Orb orb, int index, double readyTime)
    {
        // The slot is found by orb type and hand index. When no slot matches, GetUIOrb logs an
        // error and returns null.
        GetUIOrb(orb, index).SpawnOrb(orb, readyTime);
    }

    public IEnumerator LoadOrbIcons()
    {
        TitanData titanData = PlayerManager.GetLocalPlayer().titanData;
        // In dev mode nothing is loaded, and the three icon controller properties keep their
        // current values.
        if (Globals.devMode)
            yield break;
        // Unit icons come from the Titan's asset bundle, whose bundle and asset names are built
        // from its reference name. Ancient and spell icons come from Resources.
        var unitRequest = UnityAssetBundleManager.instance.LoadAssetAsync(titanData.referenceName.ToLower() + "pack", titanData.referenceName + "_Icons", typeof(GameObject));
        yield return StartCoroutine(unitRequest);

        var ancientIconReq = Resources.LoadAsync("Core/UI/Orbs/Units/Ancients");
        var spellIconReq = Resources.LoadAsync("Core/UI/Orbs/Spell/Standard");

        while (!spellIconReq.isDone && !ancientIconReq.isDone)
            yield return null;
        unitOrbIconController = unitRequest.GetAsset<GameObject>().GetComponent<UIOrbIconController>();
        ancientOrbIconController = ((GameObject)ancientIconReq.asset).GetComponent<UIOrbIconController>();
        spellOrbIconController = ((GameObject)spellIconReq.asset).GetComponent<UIOrbIconController>();
    }

    public void ApplyTextParams(TextParams tp)
    {
        for (int i = 0; i < uiOrbs.Length; i++)
        {
            uiOrbs[i].ApplyTextSizeParams(tp);
        }

        for (int i = 0; i < specialOrbs.Length; i++)
        {
            specialOrbs[i].ApplyTextSizeParams(tp);
        }
    }

    /// <summary>
    /// Returns the world position of that slot's RectTransform. The index is used directly as an
    /// array index.
    /// </summary>
    public Vector3 GetUIOrbPosition(int orbSlotIndex)
    {
        return uiOrbs[orbSlotIndex].GetComponent<RectTransform>().position;
    }
    #endregion

    #region Monobehaviour

    void LateUpdate()
    {
        if (isInited)
        {
            for (int i = 0; i < uiOrbs.Length; i++)
            {
                // Slots update in LateUpdate, so they run after this frame's Update calls.
                uiOrbs[i].ManualUpdate();
            }
        }
    }

    void Awake()
    {
        GetComponent<RectTransform>().anchoredPosition = Vector2.up * -500;
    }

    void Start()
    {
    }

    #endregion

    #region Private

    /// <summary>
    /// Returns the first slot whose orb type and hand index both match.
    /// </summary>
    private UIOrbSlotController GetUIOrb(Orb orb, int index)
    {
        for (int i = 0; i < uiOrbs.Length; i++)
        {
            if (uiOrbs[i].orbType == orb.orbType && uiOrbs[i].handIndex == index)
            {
                return uiOrbs[i];
            }
        }

        ExtensionMethods.LogError("Cannot GetUIOrb ");
        return null;
    }

    #endregion
}
