/*
 * Drives the archer's legacy Animation clips from the unit's state and active conditions. Init
 * caches the animation component and the inverse attack and run speeds, and must run before the
 * other members. TriggerNextAnimation then picks a clip from the current state. The condition
 * callbacks freeze clips by setting their speed to zero, or restore it to one. The firstAttack
 * flag makes the first attack after a move play "firstattack" plus a coroutine that crossfades to
 * "attackout"; later attacks crossfade into "attack", timed to the network attack start.
 */
using UnityEngine;
using System.Collections;

public class ArcherAnimationController : UnitAnimationController
{
	/// <summary>
	/// Set back to true each time the Move state is triggered and cleared once "firstattack" has
	/// played, so only the first attack after moving uses that clip.
	/// </summary>
	private bool firstAttack = true;
	
	public override void Init(UnitController unitController)
	{
		this.unitController = unitController;
		anim = unitController.modelController.GetAnimationComponent();
		// Stored as seconds per attack; for example an AttackSpeed of 2 gives 0.5.
		normalAttackSpeed = 1f / unitController.stats.GetStatValue (DestructibleStatType.AttackSpeed);
		normalRunSpeed = 1f / unitController.stats.GetStatValue (DestructibleStatType.MovementSpeed);
		state = UnitState.None;
		if(!flashController)
		{
			flashController = GetComponentInChildren<UnitImpactFlashController>();
		}
		flashController.Init(unitController);
	}

	IEnumerator FinishAttack()
	{
		// Waits the full length of "firstattack" and crossfades to "attackout" only if the unit is
		// still attacking by then.
		yield return new WaitForSeconds(anim["firstattack"].length);
		if(state == UnitState.Attack)
		{
			anim.CrossFade("attackout",0.1f);
		}
	}

	public override void ConditionAdded(DestructibleCondition condition)
	{
		if (condition is DestructibleStatCondition)
		{
		}
		else if(condition is DestructibleFreezeCondition)
		{
			// Freezing stops the attack, first-attack, attack-out and run clips; idle and capture
			// keep their speed.
			anim["attack"].speed = 0;
			anim["firstattack"].speed = 0;
			anim["attackout"].speed = 0;
			anim["run"].speed = 0;
		}
	}

	public override void ConditionRemoved(DestructibleCondition condition)
	{
		if ((condition is DestructibleStatCondition))
		{
			var statCondition = (DestructibleStatCondition)condition;
			// While any freeze condition is still present, removing a stat condition leaves the
			// frozen speeds alone.
			if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null)
				return;
			switch(statCondition.statType)
			{
				case DestructibleStatType.AttackSpeed:
					anim["attack"].speed = 1;
					break;
				case DestructibleStatType.MovementSpeed:
					anim["run"].speed = 1;
					break;
			}
		}
		else if(condition is DestructibleFreezeCondition)
		{
			// Speeds are restored only when no freeze remains, or when a spell shield condition is
			// present alongside one.
			if( unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null 
				&& unitController.conditions.GetCondition<DestructibleSpellShieldCondition>() == null)
				return;

			anim["run"].speed = 1;
			anim["attack"].speed = 1;
			anim["attackout"].speed = 1;
			anim["firstattack"].speed = 1;
		}
	}

	public override void TriggerNextAnimation()
	{
		// Drops any attack scheduled by an earlier call so that at most one delayed
		// PlayAttackAnimation is pending.
		CancelInvoke("PlayAttackAnimation");

		switch(state)
		{
			case UnitState.Attack:
			if(unitController.attackStartTime > NetworkSingleTon<TimeManager>.instance.networkTime)
			{
				// Time left before the attack lands; for example a start of 10.5 and a network
				// time of 10.2 give 0.3 seconds, used both as the crossfade length and as the
				// Invoke delay.
				float timeToAttack = (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
				anim["attack"].speed = 1f;
				anim["attack"].time = 0;
				if(firstAttack)
				{
					anim.Play("firstattack");
					firstAttack = false;
					StartCoroutine(FinishAttack());
				}
				else
				{
				anim.CrossFade("attack" , timeToAttack);
				Invoke("PlayAttackAnimation", timeToAttack);
				}
			}
			else
			{
				PlayAttackAnimation();
			}
			break;
			case UnitState.Move:
			if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null)
			{
				anim["run"].speed = 0;
				anim.CrossFade("run", 0.2f);
			}
			else
			{
				anim["run"].speed = 1;
				anim.CrossFade("run", 0.2f);
			}
			firstAttack = true;
			break;
			case UnitState.Idle:
			anim.CrossFade("idle");
			break;
			case UnitState.Capturing:
				anim["capture"].speed = 1;
				anim.CrossFade("capture", 0.2f);
			break;
		}

		// Clears the request flag once the clip for the current state has been chosen.
		triggerNextAnimation = false;
	}

	private void ContinueAttackAnimation()
	{
		if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null)
		return;
		
		// Recomputed here from the current stat rather than read from the value cached in Init.
		float normalAttackSpeed = 1f / unitController.stats.GetStatValue (DestructibleStatType.AttackSpeed);
		float newAttackSpeed = (anim["attack"].length * 0.33f);
		// For example a 1.5 s clip gives 0.495, and with AttackSpeed 2 (0.5) the speed is 0.99;
		// playback then resumes at two thirds of the clip.
		anim["attack"].speed = newAttackSpeed / normalAttackSpeed;
		anim["attack"].normalizedTime = 0.66f;
		anim.CrossFade("attack", 0.2f);
	}
}
