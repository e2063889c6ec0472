/// <summary>
/// What the match shows on the local player's HUD: the cards dealt, the special buttons' cool-downs,
/// the villages' health and hits, the mana potion's effect. The first call of a match sets the HUD
/// up for it.
/// </summary>
public static class InterfaceIngameUI
{
    public static void SpawnOrbInOrbPanel(Orb orb, int handIndex, double readyTime)
    {
        GetHUD();
        Singleton<UIOrbPanelController>.instance.SpawnOrb(orb, handIndex, readyTime);
    }

    public static void CoolDownManaButton(double readyTime, int charges, bool updateCharges)
    {
        GetHUD().manaPotionButton.CoolDown(readyTime, charges, updateCharges);
    }

    public static void CoolDownTitanPowerButton(double readyTime, int charges, bool updateCharges)
    {
        GetHUD().titanPowerButton.CoolDown(readyTime, charges, updateCharges);
    }

    /// <summary>
    /// The health pizza splits the village's starting health, so maxHealth is not needed here.
    /// </summary>
    public static void SetVillageHealthBar(int health, int maxHealth, bool isLocalPlayer, bool isInit)
    {
        GetHUD();
        Singleton<UIPizzaHPController>.instance.SetHP(health, isLocalPlayer, isInit);
    }

    /// <summary>
    /// A marker with the change (negative for a hit) over the lane's end at that village.
    /// </summary>
    public static void ShowVillageHitMarker(bool isLocalPlayer, int laneID, int delta)
    {
        GetHUD();
        ((UIVillageDamageEffectController)Singleton<VillageHUDController>.instance.villageDamagePool.GetPoolable()).Init(isLocalPlayer, laneID, delta);
    }

    public static void ActivateManaCrystal()
    {
        GetHUD().ActivateManaCrystal();
    }

    private static UIGameController GetHUD()
    {
        UIGameController hud = Singleton<UIGameController>.instance;
        hud.OnGameInit();
        return hud;
    }
}
