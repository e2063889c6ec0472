/// <summary>
/// Builds a cannon's stat list on Init. Health comes from cannon data entry 0 in CannonDataManager,
/// while damage and attack speed come from the shared game settings instead.
/// </summary>
public class CannonStatsController : DestructibleStats
{
	public override void Init (IDestructibleController destructibleController)
	{
		this.destructibleController = destructibleController;
		var cannon = Singleton<CannonDataManager>.instance.GetCannonData (0);
		entities = new DestructibleStatsEntity[]{ 
			new DestructibleStatsEntity (DestructibleStatType.Health, (float)cannon.health),
			new DestructibleStatsEntity (DestructibleStatType.Damage, InterfaceStaticData.gameSettings.cannonDamage),
			new DestructibleStatsEntity (DestructibleStatType.AttackSpeed, InterfaceStaticData.gameSettings.cannonAttackSpeed),
		};
	}
}
