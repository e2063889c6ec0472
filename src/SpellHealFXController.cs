/*
 * Plays a heal effect attached to a target: Init parents it to the target, mirrors it for a
 * non-local caster and starts a timed sequence that shows one random trail, triggers the
 * animation, then unparents, stops the animator and returns to the pool. Awake and Start keep
 * trails and animator off until Init.
 */
using System.Collections;
using UnityEngine;

public class SpellHealFXController : IImpactVFXController
{
	private UnitController unit;
	private float duration;
	private Animator anim;

	[SerializeField]
	private Renderer[] trails;
	private Renderer[] allRenderers;

	override public void ResetPoolable()
	{
		transform.parent = null;
	}

	void Awake()
	{
		anim = GetComponentInChildren<Animator>();
		allRenderers = GetComponentsInChildren<Renderer>();
		ToggleTrails(false);
	}

	void Start()
	{
		ToggleAnimator(false);
	}

	protected override void ToggleAnimator(bool toggle)
	{
		if (anim)
			anim.enabled = toggle;
	}

	void ToggleTrails(bool toggle)
	{
		for (int i = 0; i < trails.Length; i++)
		{
			trails[i].enabled = toggle;
		}
	}

	void ToggleRenderers(bool toggle)
	{
		for (int i = 0; i < allRenderers.Length; i++)
		{
			allRenderers[i].enabled = toggle;
		}
	}

	override public void Init(IDestructibleController target, PlayerController caster, LaneController lane, float impactTime)
	{
		ToggleAnimator(true);

		transform.parent = target.GetTransform();
		transform.localPosition = Vector3.zero;
		transform.localScale = Vector3.one;
		Vector3 scale = transform.localScale;
		scale.x *= (caster.isLocalPlayer)? 1: -1;
		transform.localScale = scale;

		StartCoroutine(CoActivate());
	}

	override public void Init(Vector3 worldPosition, PlayerController caster, LaneController lane, float impactTime) {}

	IEnumerator CoActivate()
	{
		var duration = 1.7f;

		ToggleTrails(false);
		// Integer Range excludes the maximum, so with three trails this picks index 0, 1 or 2;
		// trails must not be empty.
		var rnd = Random.Range(0, trails.Length);
		trails[rnd].enabled = true;
		anim.SetTrigger("overcharge");

		// With duration 1.7 the trail shows for 0.68 s and the effect ends 1.02 s later.
		yield return new WaitForSeconds(duration * 0.4f);
		ToggleTrails(false);
		yield return new WaitForSeconds(duration * 0.6f);

		ResetPoolable();
		ToggleAnimator(false);
		ReturnToPool();
	}
}
