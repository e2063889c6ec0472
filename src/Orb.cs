using UnityEngine;

/// <summary>
/// A card of one player: a unit or a spell with its place in the hand and the time it is ready.
/// </summary>
public class Orb
{
    public IOrbData data { get; private set; }
    public PlayerController player { get; private set; }

    public int orbID { get { return data.orbID; } }
    public OrbType orbType { get { return data.orbType; } }

    /// <summary>
    /// -1 until the orb is moved into the hand.
    /// </summary>
    public int handIndex { get; private set; }
    public double readyTime { get; private set; }

    /// <summary>
    /// The mana the orb costs this player: the data's cost with the player's skill point changes.
    /// </summary>
    public int cost
    {
        get
        {
            int value = data.orbCost + player.skillPointManager.GetOrbCost(orbType, orbID);
            if (data.orbIsAncient)
                value += (int)player.skillPointManager.GetDefaultModifier(SPDefaultModifierData.SPModifierType.AncientOrbCost);
            return Mathf.Max(0, value);
        }
    }

    public Orb(IOrbData data, PlayerController player)
    {
        this.data = data;
        this.player = player;
        handIndex = -1;
    }

    public void OnMoveToHand(int handIndex, double readyTime)
    {
        this.handIndex = handIndex;
        this.readyTime = readyTime;
    }

    public bool CanOrbBeActivated()
    {
        return NetworkSingleTon<TimeManager>.instance.networkTime >= readyTime && player.stats.GetStatValue(PlayerStatType.Mana) >= cost;
    }

    /// <summary>
    /// The lane must exist and, in the tutorial, be open to the human player; a spell that needs
    /// targets needs them on that lane.
    /// </summary>
    public bool IsOrbAllowed(int laneID)
    {
        if (LaneManager.instance.GetLane(laneID) == null)
            return false;
        if (!player.isAI && !Singleton<CoreGameTutorialController>.instance.IsLaneAllowed(laneID))
            return false;

        UnitSpellData spellData = data as UnitSpellData;
        if (spellData != null && spellData.requiresTargets)
            return Singleton<UnitManager>.instance.GetUnits(player.playerID, spellData.playerTarget, laneID, true, true, spellData.lanes).Count > 0;
        return true;
    }

    /// <summary>
    /// Runs on every peer; only the peer that plays this player queues the unit or the spell.
    /// </summary>
    public void ActivateOrb(int laneID, double activationTime)
    {
        InGameEvents.OrbActivated(player.isLocalPlayer, orbType, orbID);

        if (!player.isLocalPlayer && !player.isAI && !Globals.devMode)
            return;

        switch (orbType)
        {
            case OrbType.Unit:
                NetworkSingleTon<UnitNetworkController>.instance.QueueUnit(player.playerID, orbID, laneID, activationTime);
                break;
            case OrbType.Spell:
                NetworkSingleTon<SpellNetworkController>.instance.QueueSpell(player.playerID, orbID, laneID, activationTime);
                break;
        }
    }
}
