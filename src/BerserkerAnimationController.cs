using UnityEngine;

/// <summary>
/// Alternates between "attack1" and "attack2" on each attack trigger, so consecutive swings use
/// different clips.
/// </summary>
public class BerserkerAnimationController : UnitAnimationController
{
	string attackAnimName = "attack1";
	bool firstAttack = true;
	
	public override void Init(UnitController unitController)
	{
		this.unitController = unitController;
		this.anim = unitController.modelController.GetAnimationComponent();
		// Stored as seconds per attack: an AttackSpeed of 2 gives 0.5.
		this.normalAttackSpeed = 1.0f / unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
		this.normalRunSpeed = 1.0f / unitController.stats.GetStatValue(DestructibleStatType.MovementSpeed);
		state = UnitState.None;
		
		//Load flashController if it hasn't been loaded already.
		if(!flashController)
		{
			flashController = GetComponentInChildren<UnitImpactFlashController>();
		}
		
		flashController.Init(unitController);
	}
	
	public override void TriggerNextAnimation()
	{
		//If the unit is freezed, play no animation.
		if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null)
		{
			if(anim.clip)
			{
				string name = anim.clip.name;
				anim[name].speed = 0.0f;
				// The attack clip is stopped too, because the current clip may be a different one
				// while an attack is still pending.
				anim[attackAnimName].speed = 0f;
			}
			return;
		}
		
		//we are using cross fading instead of playqueued,
		//to make sure the animation freezes quickly on the death animation
		//(and any other animation state that should needs fast feedback).
		switch(state)
		{
			case UnitState.Attack:
			{
				if(firstAttack)
				{
					attackAnimName = "attack1";
				}
				else
				{
					attackAnimName = "attack2";
				}
				
				// Flipped before the clip is played, so the next Attack trigger picks the other
				// clip.
				firstAttack = !firstAttack;
				
				// When the attack is due in the future, the clip is positioned so that it ends
				// exactly at attackStartTime, then restarts from zero on time.
				if(unitController.attackStartTime > NetworkSingleTon<TimeManager>.instance.networkTime)
				{
					anim[attackAnimName].speed = 1f;
					// Example: a clip of length 1.0 with 0.3 s remaining starts at time 0.7.
					anim[attackAnimName].time = anim[attackAnimName].length - (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
					float delay = (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
					// The fade is 0.01 s shorter than the delay so that it finishes before the
					// invoked restart.
					anim.CrossFade(attackAnimName, delay - 0.01f);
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
				anim.CrossFade("idle");
			}
			break;
			
			case UnitState.Capturing:
			{
				
				anim["capture"].speed = 1f;
				anim.CrossFade("capture", 0.2f);
			}
			break;
		}
		
		triggerNextAnimation = false;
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
					// Resets playback to normal speed; the next PlayAttackAnimation call rescales
					// it from the current stats.
					anim[attackAnimName].speed = 1f;
					break;
				}
			}
		}
		else if(condition is DestructibleFreezeCondition)
		{
			// Another freeze may still be active, so the run clip stays stopped until the last one
			// is gone.
			if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null)
				return;
			anim["run"].speed = 1f;
		}
	}
	
	protected override void PlayAttackAnimation()
	{
		//if the unit is frozen, don't play attack animation.
		if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null)
		{
			return;
		}
		
		//The unitController plays its animation based on the attack speed...
		float unitAttackSpeed = 1.0f / unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
		
		//...but in this case we want to play the animation in a timespan that's scaled to the unit's attack speed.
		float attackAnimDuration = anim[attackAnimName].length;
		// Fits the whole clip into one attack interval: a 1.2 s clip with 0.6 s per attack plays
		// at speed 2.
		anim[attackAnimName].speed = attackAnimDuration / unitAttackSpeed;
		anim[attackAnimName].time = 0f;
		anim.Play(attackAnimName);	
	}
	
	public override void Die()
	{
		base.Die();
	}
}
