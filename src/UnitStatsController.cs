/*
 * Fills the stat entities of a unit from its static UnitData during initialisation. Ancient units
 * get fresh per-stat copies, each rescaled by the owning player's ancientUnitUpgrade level. Other
 * units reuse the UnitData stats array as is.
 */
using UnityEngine;
public class UnitStatsController : DestructibleStats
{
	public override void Init(IDestructibleController destructibleController)
	{
		this.destructibleController = destructibleController;
		UnitData unitData = InterfaceStaticData.GetUnitData(destructibleController.unitID);
		// The cast requires the destructible to be a UnitController; any other implementation
		// throws here.
		int ancientUnitUpgrade = ((UnitController)destructibleController).player.settings.ancientUnitUpgrade;
		if (unitData.ancient)
		{
			this.entities = new DestructibleStatsEntity[unitData.stats.Length];
			for (int i = 0; i < unitData.stats.Length; i++)
			{
				if (unitData.stats[i] != null)
				{
					this.entities[i] = new DestructibleStatsEntity(unitData.stats[i].statType, unitData.stats[i].value);
				}
			}
			// Null slots from the copy loop are skipped, so null stat entries stay null.
			for (int offerIndex = 0; offerIndex < this.entities.Length; offerIndex++)
			{
				if (this.entities[offerIndex] != null)
				{
					// Scaled by the ancientUnitUpgrade of the player who owns the unit.
					this.entities[offerIndex].value = unitData.ModifyStatValueBasedOnLevel(ancientUnitUpgrade, this.entities[offerIndex].statType, this.entities[offerIndex].value);
				}
			}
		}
		else
		{
			// Assigns the same array reference, so changes made through entities also change the
			// static UnitData stats.
			this.entities = unitData.stats;
		}
	}
}
