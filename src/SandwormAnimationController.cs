/*
 * Drives a burrowing unit's animations: attacks use in, loop and out clips, capture uses in, idle
 * and out clips, and movement plays run with particle visuals. TriggerSpecificAnimation starts an
 * attack only underground, tells enemy targets to play their eaten animation and schedules the
 * attack clips through coroutines. TriggerNextAnimation reacts to the current state, using the
 * wasJustEating and wasJustCapturing flags to play the matching out clip before going back to run.
 * Freeze conditions stop clip speed and ConditionRemoved restores it. Init subscribes to
 * lane-change and removal events, and OnRemove unsubscribes from them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
public class SandwormAnimationController : UnitAnimationController {


	const string atkIn = "attackin" ;
	const string atkLoop = "attackidle" ;
	const string atkOut = "attackout" ;


	const string captIn = "capturein" ;

	const string captLoop = "captureidle" ;
	const string captOut = "captureout" ;


	const string idle = "idle" ;

	const string run = "run" ;

	/// <summary>
	/// This value is returned to the caller, used for the pre-attack wait, and scaled by 1.1 for
	/// the targets' eaten animation.
	/// </summary>
	float preAttackDelay = 0f;


	WaitForSeconds preAttackWaitTime;
	

	bool justSpawned = false;
	
	/// <summary>
	/// Init applies this to both out clips, so each one lasts length / customSpeed; a 1 second clip
	/// plays for 2 seconds, which is why the delays below divide by it.
	/// </summary>
	float customSpeed = 0.5f;

	

	bool isAttacking = false;
	GenericUnitVisual particleVisuals;

	bool wasJustCapturing;
	bool wasJustEating;

	void Start(){
		hasCaptureIdle = true;
		// The wait object is built once from preAttackDelay and reused for every attack.
		preAttackWaitTime = new WaitForSeconds(preAttackDelay);
	}
	
	private void SetAllClipSpeed(float newSpeed){
		foreach(AnimationState animState in anim){
			animState.speed = newSpeed;
		}
	}

	
	public override void Init(UnitController unitController)
	{
		this.unitController = unitController;
		this.unitController.OnRemove += OnRemove;
		anim = unitController.modelController.GetAnimationComponent();

		particleVisuals = unitController.modelController.activeModel.genericUnitVisual;

		// Stats are rates, so the reciprocal gives a duration; an attack speed of 2 gives 0.5.
		normalAttackSpeed = 1f / unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
		normalRunSpeed = 1f / unitController.stats.GetStatValue(DestructibleStatType.MovementSpeed);

		state = UnitState.None;
		
		// The flash controller is looked up only once and then reused across later Init calls.
		if(!flashController)
			flashController = GetComponentInChildren<UnitImpactFlashController>();
		
		
		
		flashController.Init(unitController);


		// A set justSpawned makes the next Move state play run directly instead of an out clip.
		justSpawned = true;

		anim[atkOut].speed = customSpeed;
		anim[captOut].speed = customSpeed;

		unitController.OnLaneChange += OnChangeLane;
	}
	
	UnitController unitTarget = null;
	public override double TriggerSpecificAnimation(string animationClipName)
	{
		// When the unit is above ground, nothing starts and 0 is returned.
		if(!unitController.behaviourController.isUnderground){
			return 0;
		}
			
		isAttacking = true;
		particleVisuals.Stop();
		anim[atkIn].speed = 1f;
		
		float timeRemaining = (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
		
		// Only targets owned by another player are told to play the eaten animation, and
		// unitTarget ends up as the last such target.
		for(int i = 0; i< unitController.targets.Count;i++){
			if(unitController.targets[i] != null && unitController.targets[i].unitController.playerID != unitController.playerID){
				unitTarget = unitController.targets[i].unitController;
				unitTarget.animationController.DoGetEatenAnimation(preAttackDelay*1.1f);
			}
		}
		
		StartCoroutine(BeginAttackRoutine());
		return preAttackDelay;
	}

	IEnumerator BeginAttackRoutine(){
		particleVisuals.Stop();
		// The loop clip is scheduled from the start of the routine, so it begins after the wait
		// plus the in clip's length, when the in clip finishes.
		StartCoroutine(PlayAttackLoopAfterDelay(preAttackDelay+anim[atkIn].length));
		
		yield return preAttackWaitTime;
		
		// The in clip, crater effect and eating flag apply only if the first target still exists
		// and is not back in the pool.
		if(unitController.targets.Count > 0 && unitController.targets[0] != null && !unitController.targets[0].unitController.isInPool){
			
			anim.Play(atkIn);
			ShowCraterFX();
			wasJustEating = true;
		}
	
	}

	void ShowCraterFX(){
		var fx = Singleton<PoolManager>.instance.GetPoolable<SandwormCraterFXController>();
		fx.Init(unitController,null,null);
	}

	IEnumerator PlayAttackLoopAfterDelay(float delay){
		yield return new WaitForSeconds(delay);
		if(unitController.targets.Count > 0 && unitController.targets[0] != null && !unitController.targets[0].unitController.isInPool){
			anim.Play(atkLoop);
		}
	}

	IEnumerator WaitAndCheckForTargetDead(UnitController target){

		while(!target.isInPool){
			yield return null;
		}

		anim.Play(atkOut);

	}

	
	public void ForceStopDigestAnimation(){
		isAttacking = false;
		anim.Play(atkOut);
	}
	public override void ConditionRemoved (DestructibleCondition condition)
	{
		// Attack clips return to normal speed when an attack-speed condition ends, but only if no
		// freeze remains.
		if(condition is DestructibleStatCondition && unitController.conditions.GetCondition<DestructibleFreezeCondition>() == null){
			DestructibleStatCondition c = (DestructibleStatCondition)condition;
			switch(c.statType){
				
				case DestructibleStatType.AttackSpeed:{
					anim[atkIn].speed = 1f;
					anim[atkLoop].speed = 1f;
					anim[atkOut].speed = 1f;
					break;
				}
			}
		}else if(condition is DestructibleFreezeCondition){

			// Full speed is restored only if no freeze remains, or if a freeze remains alongside a
			// spell shield.
			if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null && unitController.conditions.GetCondition<DestructibleSpellShieldCondition>() == null){
				return;
			}

			SetAllClipSpeed(1f);
		}
	}
	public override void TriggerNextAnimation(){
		// While frozen, the current clip is paused and no state is handled; the
		// triggerNextAnimation flag is not cleared on this path.
		if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null){
			if(anim.clip){
				string clipName = anim.clip.name;
				anim[clipName].speed = 0f;
			}
			return;
		}

		bool isUnderground = unitController.behaviourController.isUnderground;
		switch(state){
			case UnitState.Attack:{
				break;
			}
			case UnitState.Move:{
				
				if(unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null){
					anim[run].speed = 0f;
					anim.CrossFade(run,0.2f);
				}else if(justSpawned){
					justSpawned = false;
					anim[run].speed = 1f;
					
					anim.Play(run);
					particleVisuals.Play();
				}else{
					anim[run].speed = 1f;
					if(wasJustCapturing){
						wasJustCapturing = false;
						anim.CrossFade(captOut,0.2f);
						// Run starts 0.22 seconds before the slowed out clip ends; a 1 second clip
						// gives 1 / 0.5 - 0.22 = 1.78 seconds.
						StartCoroutine(CoPlayAnimationAfterDelay(run,anim[captOut].length/customSpeed - 0.22f,0.1f));
						particleVisuals.Play();
					}else if(wasJustEating){

						particleVisuals.Play();
						anim.Play(atkOut);
						StartCoroutine(CoPlayAnimationAfterDelay(run,anim[atkOut].length/customSpeed,0.1f));
						wasJustEating = false;
					}
				}
				
				break;
			}
			case UnitState.Capturing:{
					// This flag makes the next Move state play the capture out clip.
					wasJustCapturing = true;
					
					particleVisuals.Stop();
					anim[captIn].speed = 1f;
					
					
					float nextClipDelay = anim[captIn].length;
					anim.CrossFade(captIn,0.2f);
					ShowCraterFX();

					if(hasCaptureIdle){
						StartCoroutine(CoPlayAnimationAfterDelay(captLoop,nextClipDelay,0.1f));
					}
				break;
			}
			default:{
				break;
			}
		}
		triggerNextAnimation = false;

	}
	
	/// <summary>
	/// After a lane change, the next Move goes straight to run, and any held target that is still
	/// live gets its scale reset.
	/// </summary>
	private void OnChangeLane(){
		
		justSpawned = true;
		
		if(unitTarget != null && !unitTarget.isInPool){
			unitTarget.modelController.activeModel.ResetScale();
		}
	}
	public override void OnRemove(){
		base.OnRemove();
		unitController.OnLaneChange -= OnChangeLane;
		unitController.OnRemove -= OnRemove;
	}

	public override void Die(){
		base.Die ();
		if(unitTarget != null && !unitTarget.isInPool){
			unitTarget.modelController.activeModel.ResetScaleWithEasing();
		}
	}

	/// <summary>
	/// Clearing the target stops a later lane change or Die from resetting the dead target's scale.
	/// </summary>
	public override void OnTargetUnitKilled ()
	{
		base.OnTargetUnitKilled ();
		
		unitTarget = null;
	}

	protected override void PlayAttackAnimation(){

	}
}
