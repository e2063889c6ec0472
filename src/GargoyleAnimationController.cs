/*
 * Drives a gargoyle's Animation clips from its UnitState. TriggerNextAnimation starts the clip for
 * Attack, Move or Idle, timing attacks against network time and playing a one-time fortify intro
 * before the fortified idle. PlayAttackAnimation scales the attack clip to attack speed and plays
 * its sound, and ConditionRemoved restores clip speeds. hasPlayedFortified is cleared through the
 * OnRemove event so the intro can play again.
 */
using UnityEngine;
using System.Collections;

public class GargoyleAnimationController : UnitAnimationController
{
    private const string atkMelee = "attackMelee";
    private const string atkRanged = "attackRanged";
    private const string idle_Fortified = "idle_fortified";
    private const string idle_nonFortified = "idle";
    private bool hasPlayedFortified = false;
    private string idleName = idle_nonFortified;
    private string attackName = atkMelee;

    public override void Init(UnitController unitController)
	{
		this.unitController = unitController;
        this.unitController.OnRemove += OnRemove;

		this.anim = unitController.modelController.GetAnimationComponent();
	    // Normal speeds are read from the static unit data for this unitID, not from
	    // unitController.stats.
	    this.normalAttackSpeed = 1.0f/InterfaceStaticData.GetUnitData(unitController.unitID).GetStatValue(DestructibleStatType.AttackSpeed);
		this.normalRunSpeed = 1.0f / InterfaceStaticData.GetUnitData(unitController.unitID).GetStatValue(DestructibleStatType.MovementSpeed);
		state = UnitState.None;
		
		//Load flashController if it hasn't been loaded already.
		if(!flashController)
		{
			flashController = GetComponentInChildren<UnitImpactFlashController>();
		}
		
		flashController.Init(unitController);
	}

    public override void OnRemove()
    {
        hasPlayedFortified = false;
    }

	public override void TriggerNextAnimation()
	{
		//we are using cross fading instead of playqueued,
		//to make sure the animation freezes quickly on the death animation
		//(and any other animation state that should needs fast feedback).
		switch(state)
		{
			case UnitState.Attack:
			{
			    attackName = atkMelee;

				if(unitController.attackStartTime > NetworkSingleTon<TimeManager>.instance.networkTime)
				{
					anim[attackName].speed = 1f;
					// Starts the clip near its end so it settles into its last frames by the
					// scheduled start. For example, a 1.0 s clip with 0.3 s to go gets time 0.7
					// and a 0.29 s crossfade, and PlayAttackAnimation restarts it from 0 after 0.3
					// s.
					anim[attackName].time = anim[attackName].length - (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
					float delay = (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
					anim.CrossFade(attackName, delay - 0.01f);
					base.Invoke("PlayAttackAnimation", delay);
				}
				else
				{
					PlayAttackAnimation();
				}
			}
			break;
			
			case UnitState.Move:
			{
				//The unit has been slowed down by the freeze, so play the moving animation without any speed.
				if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null)
				{
					anim["run"].speed = 0.0f;
					anim.CrossFade("run", 0.2f);
				}
				//Play a normal moving-animation.
				else
				{
					anim["run"].speed = 1f;
					anim.CrossFade("run", 0.2f);
				}
			}
			break;
			
			case UnitState.Idle:
			{
			    idleName = unitController.behaviourController.isFortified
			        ? idle_Fortified
			        : idle_nonFortified;

				if(unitController.behaviourController.isFortified )
				{
					if(!hasPlayedFortified )
					{
						anim["fortify"].time = 0f;
						anim.CrossFade("fortify", 0.2f);
						hasPlayedFortified = true;
                        // Begins crossfading to the fortified idle 0.4 s before fortify ends,
                        // matching the 0.4 s fade in WaitAndPlayAnimation. For example, a 1.5 s
                        // fortify switches after 1.1 s.
                        StartCoroutine(WaitAndPlayAnimation(idleName, (anim["fortify"].length - 0.4f), UnitState.Idle));
					}
					else
					{
						anim.CrossFade(idleName, 0.2f);
					}
				}
				else
				{
					anim[idleName].time = 0f;
					anim.CrossFade(idleName, 0.2f);
				}
			}
			break;
		}

		triggerNextAnimation = false;
	}

    IEnumerator WaitAndPlayAnimation(string name, float delay, UnitState allowedState)
    {
        yield return new WaitForSeconds(delay);
        // Skips the crossfade if the state changed during the wait, so a late coroutine cannot
        // override a newer animation.
        if (state == allowedState)
        {
            anim.CrossFade(name, 0.4f);
        }
    }

    public override void ConditionRemoved(DestructibleCondition condition)
	{
		if(condition is DestructibleStatCondition && unitController.conditions.GetCondition<DestructibleFreezeCondition>() == null)
		{
			DestructibleStatCondition statCondition = (DestructibleStatCondition)condition;
			
			DestructibleStatType type = statCondition.statType;
			switch(type)
			{
				case DestructibleStatType.AttackSpeed:
				{
					anim[attackName].speed = 1f;
					break;
				}
			}
		}
		else if(condition is DestructibleFreezeCondition)
		{
		    // When a freeze is removed, run speed is restored unless another freeze is still
		    // present and no spell shield is.
		    if (unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null &&
		        unitController.conditions.GetCondition<DestructibleSpellShieldCondition>() == null)
		        return;
			anim["run"].speed = 1f;
		}
	}
	
	protected override void PlayAttackAnimation()
	{
		//if the unit is frozen, don't play attack animation.
		if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null )
		{
			return;
		}

	    float unitAttackSpeed = 1.0f / unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
		
		//...but in this case we want to play the animation in a timespan that's scaled to the unit's attack speed.
	    float attackAnimDuration = anim[attackName].length;
		// Speed is clip length divided by the attack period (1 / AttackSpeed), so one swing fills
		// one attack. For example, a 1.2 s clip at AttackSpeed 0.5 has a 2 s period and gets speed
		// 0.6.
		anim[attackName].speed = attackAnimDuration / unitAttackSpeed;
		anim[attackName].time = 0f;
		anim.Play(attackName);
		Singleton<UnitAudioManager>.instance.PlayGargoyleRangedAttack(unitController.unitID, 0f);
	}
}
