/// <summary>
/// What a player may do in the match: play a card, drink a mana potion, fire the titan power. The
/// human's HUD and the computer opponent both come through here.
/// </summary>
public static class InterfaceIngame
{
    /// <summary>
    /// Plays the card in the hand slot on a lane: the card must be there, ready, allowed on the
    /// lane and paid for, and the match under way. The mana is spent here; every peer then
    /// activates the card.
    /// </summary>
    public static bool ActivateOrb(PlayerController player, int handIndex, OrbType orbType, int orbID, int laneID)
    {
        GameSceneController gameScene = Singleton<GameSceneController>.instance;
        if (!gameScene.isInSession || gameScene.isGameEnded)
            return false;
        OrbPool orbPool = player.orbManager.GetOrbPool(orbType);
        if (orbPool == null || handIndex < 0 || handIndex >= orbPool.hand.Length)
            return false;

        Orb orb = orbPool.hand[handIndex];
        if (orb == null || orb.orbID != orbID || !orb.IsOrbAllowed(laneID))
            return false;

        PlayerStatsEntity mana = player.stats.GetStat(PlayerStatType.Mana);
        if (mana.CurrentValue < orb.cost)
        {
            InGameEvents.NotEnoughMana(player.isLocalPlayer);
            return false;
        }
        if (!orb.CanOrbBeActivated())
            return false;

        // While mana is full its regen clock stands still, so spending from full starts it afresh.
        NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(player.playerID, -orb.cost, PlayerStatType.Mana, -1, mana.IsMax());
        NetworkSingleTon<OrbNetworkManager>.instance.ActivateOrb(player.playerID, handIndex, orbType, orbID, laneID, NetworkSingleTon<TimeManager>.instance.networkTime);
        return true;
    }

    public static void ActivateManaPotion()
    {
        NetworkSingleTon<PlayerNetworkController>.instance.ActivateManaPotion(PlayerManager.GetLocalPlayer().playerID);
    }

    public static void ActivateTitanPower()
    {
        NetworkSingleTon<PlayerNetworkController>.instance.ActivateTitanPower(PlayerManager.GetLocalPlayer().playerID);
    }

    public static bool HasTitanPowerTargets()
    {
        return PlayerManager.GetLocalPlayer().HasTitanPowerTargets();
    }

    public static SpellData GetLocalTitanPower()
    {
        return InterfaceStaticData.GetSpellData(PlayerManager.GetLocalPlayer().titanData.specialPower.orbID);
    }

    public static PlayerStatsEntity GetPlayerStat(PlayerStatType statType)
    {
        return PlayerManager.GetLocalPlayer().stats.GetStat(statType);
    }
}
