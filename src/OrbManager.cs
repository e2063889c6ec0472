/*
 * Holds one player's two orb pools, one for units and one for spells, and sizes their hands in
 * Init. On the server it drives drawing every frame through the OrbServerManager on the same
 * GameObject. Init must run before GetOrbPool or FillDeck, because orbPools stays null until then.
 * Awake fetches the server manager, and Update calls it only when PlayerManager.isServer is true.
 * Activate sets the flag the server manager checks first, so no orb is drawn before it is called.
 */
using UnityEngine;
using Seltalio.Coregame.Service.DTO;
using Seltalio.Shared.AssetBalancing.Service.DTO;


public class OrbManager : MonoBehaviour
{
    public PlayerController player { get; private set; }

    public OrbPool[] orbPools { get; private set; }

    public bool isAcivated { get; private set; }

    private OrbServerManager serverManager;
    /// <summary>
    /// Default hand sizes. Outside dev mode they act as an upper limit, because Init keeps the
    /// smaller of this value and the static-data count; if static data allows 3 unit orbs, the hand
    /// stays at 2.
    /// </summary>
    private int numUnitOrbs = 2;
    private int numSpellOrbs = 2;

    public void Init(PlayerController player)
    {
        this.player = player;
        if (Globals.devMode)
        {
            if (player.isLocalPlayer)
            {
                // In dev mode the local player gets one hand slot per unit and per spell of the
                // titan, and the dev panel replaces the normal orb panel and the potion and power
                // buttons. Remote players keep the defaults of 2.
                numUnitOrbs = InterfaceStaticData.GetTitanData(player.settings.titanID).units.Length;
                numSpellOrbs = InterfaceStaticData.GetTitanData(player.settings.titanID).spells.Length;
                Singleton<UIDevOrbPanelController>.instance.Init(player);
                Singleton<UIOrbPanelController>.instance.gameObject.SetActive(false);
                Singleton<UIGameController>.instance.manaPotionButton.gameObject.SetActive(false);
                Singleton<UIGameController>.instance.titanPowerButton.gameObject.SetActive(false);
            }
            orbPools = new OrbPool[]
            {
                new OrbPool(OrbType.Unit, numUnitOrbs, player),
                new OrbPool(OrbType.Spell, numSpellOrbs, player)
            };
        }
        else
        {
            numUnitOrbs = Mathf.Min(Singleton<StaticDataManager>.instance.GetNumberOfOrbs(OrbType.Unit, player.settings.titanID), numUnitOrbs);
            numSpellOrbs = Mathf.Min(Singleton<StaticDataManager>.instance.GetNumberOfOrbs(OrbType.Spell, player.settings.titanID), numSpellOrbs);
            orbPools = new OrbPool[]
			{
				new OrbPool(OrbType.Unit, numUnitOrbs, player),
				new OrbPool(OrbType.Spell, numSpellOrbs, player)
			};

            if (player.isLocalPlayer)
            {
                Singleton<UIOrbPanelController>.instance.Init(numUnitOrbs, numSpellOrbs);
            }
        }
    }

    public OrbPool GetOrbPool(OrbType orbType)
    {
        // Linear search over the pools; it logs an error and returns null when no pool has the
        // requested type.
        for (int i = 0; i < orbPools.Length; i++)
        {
            if (orbPools[i].orbType == orbType)
            {
                return orbPools[i];
            }
        }
        ("Cannot get orb pool for: " + orbType).LogError();
        return null;
    }
    
    public void FillDeck(OrbPool orbPool)
    {
        // Decks are built only on the server, which then broadcasts them to every client through
        // OrbNetworkManager; on a client this call does nothing.
        if (PlayerManager.isServer)
        {
            serverManager.FillDeck(player, orbPool);
        }
    }

    public void Activate()
    {
        isAcivated = true;
    }

    private void Awake()
    {
        serverManager = GetComponent<OrbServerManager>();
    }

    private void Update()
    {
        if (PlayerManager.isServer)
        {
            serverManager.ManualUpdate();
        }
    }
}
