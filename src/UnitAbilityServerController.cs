/*
 * Decides when a unit's abilities fire and queues them on the network controller. ManualUpdate
 * handles tick-based abilities, OnHealthChange handles health-threshold abilities, and
 * ResolveQueuedAbilities sends abilities already queued in the ability controller with the current
 * target IDs. Init must supply the ability controller before any other call.
 */
using UnityEngine;
/// <summary>
///  Used by UnitController as an addition to manage activation of abilities
/// </summary>
public class UnitAbilityServerController : MonoBehaviour {

	UnitAbilityController abilityController;

	public void Init(UnitAbilityController abilityController){
		this.abilityController = abilityController;
	}
	public void ManualUpdate(){
		
		for(int i =0;i<abilityController.unitAbilities.Length;i++){
			
			// While the unit is frozen or neither moving nor idle, each step pushes the last
			// activation time forward by one fixed step, so the cooldown clock effectively pauses.
			if(abilityController.unitController.conditions.GetConditions<DestructibleFreezeCondition>().Count>0 || (abilityController.unitController.state != UnitState.Move && abilityController.unitController.state != UnitState.Idle)){
				abilityController.lastTimeActivated[i] += Time.fixedDeltaTime;
			}

			
			//max cooldown between ability triggers
			var cooldown = abilityController.unitAbilities[i].triggerCount;

			// With attack speed applied, a triggerCount of 4 and an attack speed of 2 give a
			// cooldown of 2 seconds.
			if(abilityController.unitAbilities[i].affectedByAttSpeed){
				cooldown *= 1f/abilityController.unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
			}

			// The ability is queued on every call while the elapsed time is at least the cooldown;
			// lastTimeActivated is not updated here.
			if(abilityController.unitAbilities[i].trigger == UnitAbility.TriggerType.OnTick && NetworkSingleTon<TimeManager>.instance.networkTime-abilityController.lastTimeActivated[i] >= cooldown)
			{
				NetworkSingleTon<UnitNetworkController>.instance.QueueAbility(abilityController.unitController.networkID, (byte)i, new byte[0]);
			}
		}
	
	}
	
	public void OnHealthChange(){
		for(int i =0;i<abilityController.unitAbilities.Length;i++){
			
			// Here triggerCount is the health threshold, and the ability is queued on every health
			// change while health stays below it.
			if(abilityController.unitAbilities[i].trigger == UnitAbility.TriggerType.OnHealthBelow && abilityController.unitController.health < abilityController.unitAbilities[i].triggerCount){
					NetworkSingleTon<UnitNetworkController>.instance.QueueAbility(abilityController.unitController.networkID, (byte)i, new byte[0]);
			}
		}
	}
	
	
	
	public void ResolveQueuedAbilities(){
		if(abilityController.abilityQueue.Count > 0){
			
			while(abilityController.abilityQueue.Count > 0){
				// Each queued entry (an ability index) sends its ability with the current target
				// network IDs.
				int a = abilityController.abilityQueue.Dequeue();
				
				// Each target's network ID is stored as one byte, in the same order as the targets
				// list.
				byte[] targetNetworkIDs = new byte[abilityController.unitController.targets.Count];
				for(int j = 0; j < abilityController.unitController.targets.Count;j++){
					targetNetworkIDs[j] = abilityController.unitController.targets[j].unitController.networkID;
				}

				NetworkSingleTon<UnitNetworkController>.instance.QueueAbility(abilityController.unitController.networkID, (byte)a,targetNetworkIDs);	
			}
		}
	}
}
