/*
 * On the server, raises maxCount of the owner's ability whose referenceName equals
 * abilityReference, but only when the new total stays within countLimit.
 */
using System.Collections.Generic;

public class AbilityMaxCountModifier : AbilityEffect
{
    public int increment;
    public int countLimit;
    public string abilityReference = string.Empty;

    public override void Activate(UnitController owner, List<UnitController> targetList)
    {
        
    }

    public override void ActivateServer(UnitController owner, List<UnitController> targetList)
    {
        UnitAbility targetAbility = null;
        for (int i = 0; i < owner.abilityController.unitAbilities.Length; i++)
        {
            // The loop does not break, so when reference names repeat, the last match wins.
            if(owner.abilityController.unitAbilities[i].referenceName == abilityReference)
            {
                targetAbility = owner.abilityController.unitAbilities[i];
            }
        }

        // If no ability matches, nothing changes.
        if (targetAbility == null) return;

        // Ancient units take their increment from their player's ancient upgrade level instead of
        // from increment.
        if (InterfaceStaticData.GetUnitData(owner.unitID).orbIsAncient)
        {
            //add upgrade amount to ancient ability.
            int upgradeLevel = owner.player.settings.ancientUnitUpgrade;
            // The cast to int drops any fractional part of the level-based value.
            int modifiedIncrement = (int)InterfaceStaticData.GetUnitData(owner.unitID).ModifyStatValueBasedOnLevel(upgradeLevel, DestructibleStatType.HeadCount, 0);

            // The increase is all or nothing: with maxCount 4, an increment of 2 and countLimit 5,
            // maxCount stays 4 rather than being clamped to 5.
            if (targetAbility.maxCount + modifiedIncrement <= countLimit)
            {
                targetAbility.maxCount += modifiedIncrement;
            }
        }
        else
        {
            //Use standard additive amount.
            if (targetAbility.maxCount + increment <= countLimit)
            {
                targetAbility.maxCount += increment;
            }
        }

    }
}
