/*
 * Pooled hit effect: Init places it one unit up and a quarter unit back along world z from the
 * target, plays every child particle system, and a coroutine returns it to the pool after .4
 * seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HitSplashVFX : Poolable {

	private ParticleSystem[] particles;
	private WaitForSeconds waitTime;

	private float duration = .4f;

	private void Start (){
		particles = GetComponentsInChildren<ParticleSystem>();
		waitTime = new WaitForSeconds(duration);
	}

	public void Init(UnitController target){
		// Init can run before Start on a freshly pooled object, so it fills the cache itself.
		if (particles == null)
			Start();
		if (target != null && target.transform != null)
			transform.position = target.transform.position + Vector3.up + Vector3.forward * -0.25f;
	
		for (int p = 0; p < particles.Length; p++)
			particles[p].Play();
	
		StartCoroutine(WaitAndCleanUp());
	}

	IEnumerator WaitAndCleanUp(){

		yield return	waitTime;

		ResetPoolable();
		ReturnToPool();
		yield break;

	}
}
