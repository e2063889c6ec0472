using UnityEngine;

public class MinotaurAnimationController : UnitAnimationController
{
	private bool firstAttack = true;

	public override void Init(UnitController unitController)
	{
		this.unitController = unitController;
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
	
	public override void SetNextAnimationState(UnitState newState)
	{
		state = newState;
		TriggerNextAnimation();
	}

    /// <summary>
    /// The charge attack cancels any pending delayed attack and returns its clip length so the
    /// caller can time the impact.
    /// </summary>
    public override double TriggerSpecificAnimation(string name)
    {
        CancelInvoke("PlayAttackAnimation");

        string attackAnim = "attackCharge";
        anim[attackAnim].speed = 1f;
        anim.Play(attackAnim);
        // After the first attack the unit stops using the charge clip and runs normally instead.
        firstAttack = false;
        return anim[attackAnim].length;
    }

	public override void TriggerNextAnimation()
	{
		//If the unit is freezed, play no animation.
		if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null )
		{
			if(anim.clip)
			{
				string name = anim.clip.name;
				anim[name].speed = 0.0f;
				anim["attack"].speed = 0f;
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
				// The first regular attack also ends the charge, in case no charge attack was
				// triggered.
				if(firstAttack)
				{
					firstAttack = false;
				}
				anim["attack"].time = 0f;
				anim.CrossFade("attack", 0.2f);
			}
			break;

			case UnitState.Move:
			{
				//The unit has been slowed down by the freeze, so play the moving animation without any speed.

				if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null)
				{
					if(firstAttack)
					{
						anim["charge"].speed = 0f;
						anim.CrossFade("charge", 0.2f);
					}
					else
					{
						anim["run"].speed = 0f;
						anim.CrossFade("run", 0.2f);
					}
				}
				//Play a normal moving-animation.
				else
				{
					if(firstAttack)
					{
						anim["charge"].speed = 1f;
						anim.CrossFade("charge", 0.2f);
					}
					else
					{
						anim["run"].speed = 1f;
						anim.CrossFade("run", 0.2f);
					}
				}
			}
			break;
			
			case UnitState.Idle:
			{
				anim.CrossFade("idle", 0.2f);
			}
			break;
			
			case UnitState.Capturing:
			{
				
				if (unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null)
				{
					// This returns before triggerNextAnimation is cleared, so the flag stays set
					// while the unit is frozen.
					return;
				}

				anim["capture"].speed = 1f;
				anim.CrossFade("capture");
			}
			break;
		}
		
		triggerNextAnimation = false;
	}
	
	public override void Die()
	{
		base.Die();
	}
}
