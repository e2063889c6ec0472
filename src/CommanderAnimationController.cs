using UnityEngine;
using System.Collections;

public class CommanderAnimationController : UnitAnimationController {

	public override void Init(UnitController unitController)
	{
		this.unitController = unitController;
		this.anim = unitController.modelController.GetAnimationComponent();
		state = UnitState.None;
		
		//Load flashController if it hasn't been loaded already.
		if(!flashController)
		{
			flashController = GetComponentInChildren<UnitImpactFlashController>();
		}
		
		flashController.Init(unitController);

	    // Random 0 to 0.05 s offset, so units of this type do not attack in perfect unison.
	    attackOffset = Random.Range(0f, 0.05f);
	}
	
	public override void SetNextAnimationState(UnitState newState)
	{
		state = newState;
		TriggerNextAnimation(newState);
	}

	private void TriggerNextAnimation(UnitState newState)
	{
		// A delayed attack restart from an earlier state would otherwise fire after the state has
		// changed.
		CancelInvoke("PlayAttackAnimation");

		//If the unit is freezed, play no animation.
		if (unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null)
		{
			if (anim.clip)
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
				if(unitController.attackStartTime > NetworkSingleTon<TimeManager>.instance.networkTime)
				{
					anim["attack"].speed = 1f;
					anim["attack"].time = anim["attack"].length - (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
					float delay = (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
					anim.CrossFade("attack", delay - 0.01f);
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
				// The clip length is used as the wait before switching to the looping capture
				// pose.
				float speed = anim["capture"].length;
				StartCoroutine(SetCaptureLoopPose(speed));
				
				anim.CrossFade("capture", 0.2f);
			}
			break;
		}
		
		triggerNextAnimation = false;
	}

	/// <summary>
	/// Crossfades to "capturepose" once the capture clip has had its full length to play.
	/// </summary>
	IEnumerator SetCaptureLoopPose(float length)
	{
		yield return new WaitForSeconds(length);

		// The pose is only applied if the unit is still capturing when the wait ends.
		if (state == UnitState.Capturing)
		{
			anim.CrossFade("capturepose");
		}
	}
}
