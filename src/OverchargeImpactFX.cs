/*
 * Pooled impact effect. Init stores lane and owner and hides the object; after a short random
 * delay it is shown at lane scale, placed 3.5 units above the lane's village entrance picked by
 * the owner's side, and fires the overcharge trigger. After another 1.4 seconds it hides and
 * returns itself to the pool.
 */
using UnityEngine;

public class OverchargeImpactFX : Poolable {

	[SerializeField] private int[] particleCount;
	[SerializeField] private Renderer[] renderers;
	private Animator anim;

	private PlayerController owner;
	private int laneID;

	private void Awake()
	{
		anim = GetComponentInChildren<Animator>();
	}
	
	private void Start(){
		ToggleAnimator(false);
	}

	private void ToggleAnimator(bool toggle) 
	{
		if (anim) anim.enabled = toggle;
	}

	private void ToggleRenderers(bool toggle)
	{
		for(int i = 0; i < renderers.Length; i++)
		{
			renderers[i].enabled = toggle;
		}
	}

	public override void ResetPoolable () 
	{
		transform.localPosition = Vector3.zero;
	}

	private void ScaleToLane()
	{
		float scale = LaneManager.instance.GetLane(laneID).GetLogicalScaleFactor();
		transform.localScale = Vector3.one * scale;
	} 

	private void Hide()
	{
		// Zero scale hides the whole object, beyond disabling the listed renderers.
		transform.localScale = Vector3.zero;
		ToggleRenderers(false);
		ToggleAnimator(false);
	}

	private void Show()
	{
		ToggleAnimator(true);
		ScaleToLane();
		Vector3 scale = transform.localScale;
		// A local owner gets a negative x scale, mirroring the effect; a lane factor of 2 gives
		// (-2, 2, 2).
		scale.x *= owner.isLocalPlayer ? -1 : 1;
		transform.localScale = scale;
		ToggleRenderers(true);
	}

	public void Init(int laneID, PlayerController owner)
	{
		this.laneID = laneID;
		this.owner = owner;
		
		ToggleAnimator(true);
		ScaleToLane();
		Hide();

		StartCoroutine(CoExecute(.1f));
	}

	System.Collections.IEnumerator CoExecute(float delay)
	{
		// With delay .1 plus a random .1 to .3, the wait is .2 to .4 seconds.
		yield return new WaitForSeconds(delay + Random.Range(.1f,.3f));

		Show();

		Vector3 entrancePos = LaneManager.instance.GetLane(laneID).GetVillageEntrancePosition(!owner.isLocalPlayer);
		transform.position = entrancePos + Vector3.up * 3.5f;

		anim.SetTrigger("overcharge");

		yield return new WaitForSeconds(1.4f);
		
		Hide();
		ResetPoolable();
		ReturnToPool();
	}

}
