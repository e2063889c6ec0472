using UnityEngine;
using System.Collections;

public class DefenderAnimationController : UnitAnimationController
{
	bool hasPlayedFortified = false;
	
	public override void Init(UnitController unitController)
	{
		this.unitController = unitController;
		// Clears the fortify flag when the unit is removed, so a reused unit plays the fortify
		// clip again.
		this.unitController.OnRemove += OnRemove;

		this.anim = unitController.modelController.GetAnimationComponent();
		this.normalAttackSpeed = 1.0f / unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
		this.normalRunSpeed = 1.0f / unitController.stats.GetStatValue(DestructibleStatType.MovementSpeed);
		state = UnitState.None;
		
		//Load flashController if it hasn't been loaded already.
		if(!flashController)
		{
			flashController = GetComponentInChildren<UnitImpactFlashController>();
		}
		
		flashController.Init(unitController);
	    attackOffset = Random.Range(0f, 0.05f);
	}

    public override void OnRemove()
    {
        hasPlayedFortified = false;
    }

	public override void SetNextAnimationState(UnitState newState)
	{
		state = newState;
		TriggerNextAnimation();
	}

    public override void OnConverted()
    {
        base.OnConverted();
        
        if (unitController.behaviourController.isFortified)
        {
            // A fortified unit is pushed 5 percent of the lane length forward when it is
            // converted, then snapped there.
            unitController.laneT += unitController.lane.maxDistance * 0.05f;
            unitController.MoveInstantly(unitController.laneT);
        }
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
				// Fortified units use their own attack clip; PlayAttackAnimation makes the same
				// choice again when the delayed restart fires.
				string anim = (unitController.behaviourController.isFortified ) ? "attack_fortified" : "attack";

				if(unitController.attackStartTime > NetworkSingleTon<TimeManager>.instance.networkTime)
				{
					this.anim[anim].speed = 1f;
					this.anim[anim].time = this.anim[anim].length - (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
					float delay = (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
					this.anim.CrossFade(anim, delay - 0.01f);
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
				if(unitController.behaviourController.isFortified )
				{
					if(!hasPlayedFortified )
					{
						anim["fortify"].time = 0f;
						anim.CrossFade("fortify", 0.2f);
						// Marked before queuing, so later Idle triggers skip straight to the
						// fortified idle.
						hasPlayedFortified = true;
						// Queued rather than crossfaded, so the fortified idle starts only after
						// the fortify clip completes.
						anim.PlayQueued("idle_fortified", QueueMode.CompleteOthers);
					}
					else
					{
						anim.CrossFade("idle_fortified", 0.2f);
					}
				}
				else
				{
					anim["idle"].time = 0f;
					anim.CrossFade("idle", 0.2f);
				}
			}
			break;

			case UnitState.Capturing:
			{
				if(!unitController.behaviourController.isFortified )
				{
					// A unit that is not fortified plays the fortify clip first, then the capture
					// clip once it completes.
					anim.PlayQueued("fortify", QueueMode.PlayNow);
					anim.PlayQueued("capture", QueueMode.CompleteOthers);
					hasPlayedFortified = true;
				}
				else
				{
					anim.CrossFade("capture");
				}
			}
			break;
			
			case UnitState.Fortifying:
			{
				if(!anim.IsPlaying("fortify"))
				{
					
				}
			}
			break;
		}
		
		triggerNextAnimation = false;
	}
	
	
	public override void ConditionRemoved(DestructibleCondition condition)
	{
		base.ConditionRemoved(condition);

		if(condition is DestructibleFreezeCondition)
		{
			//The fortified animation may be updating the speed, because it starts to resume before the condition is removed.
			//Force it to the new speed, if it ever was set to 0 by the fortified animation.
			anim["idle_fortified"].speed = 1f;
			anim["fortify"].speed = 1f;
			anim["idle"].speed = 1f;
			anim["run"].speed = 1f;
			anim["capture"].speed = 1f;
		}
	}
	
	protected override void PlayAttackAnimation()
	{
		//if the unit is frozen, don't play attack animation.
		if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null )
		{
			return;
		}
		
		string attackAnim = unitController.behaviourController.isFortified ? "attack_fortified" : "attack";
		
		//The unitController plays its animation based on the attack speed...
		float unitAttackSpeed = 1.0f / unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
		
		//...but in this case we want to play the animation in a timespan that's scaled to the unit's attack speed.
		float attackAnimDuration = anim[attackAnim].length;
		// A 1.2 s clip with 0.6 s per attack plays at speed 2, so it spans exactly one attack
		// interval.
		anim[attackAnim].speed = attackAnimDuration / unitAttackSpeed;
		anim[attackAnim].time = 0f;
		anim.Play(attackAnim);
	}
	
	
	IEnumerator SetFortifyFalse(float delay)
	{
		yield return new WaitForSeconds(delay);
	}
	
	public override void Die()
	{
		base.Die();
	}
}
