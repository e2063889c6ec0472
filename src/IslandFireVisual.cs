/*
 * Shows animated fire sprites a single time: each animator's object is switched on, its sprite
 * fades in from transparent over a random .7 to 1.2 second tween, and its VillageFire state starts
 * at a random point.
 */
using UnityEngine;

public class IslandFireVisual : GenericEnvironmentVisual {

	[SerializeField] private Animator[] anims;
	[SerializeField] private ParticleSystem[] particles;
	private SpriteRenderer[] spriteRenderers;

	void Start()
	{
		spriteRenderers = new SpriteRenderer[anims.Length];
		for(int i = 0; i < anims.Length; i++)
			spriteRenderers[i] = anims[i].GetComponent<SpriteRenderer>();

		Deactivate();
	}

	public override void Activate()
	{
		if (hasTriggered) return;
		hasTriggered = true;

		for (int i = 0; i < anims.Length; i++)
		{
		
			spriteRenderers[i].color = new Color(1f,1f,1f,0f);

			anims[i].enabled = true;
			anims[i].gameObject.SetActive(true);

			Go.to(spriteRenderers[i], Random.Range(.7f,1.2f), new GoTweenConfig().colorProp("color", Color.white, false));
			// Offset animation in last second
			float time = Random.value;
			// The third argument is normalized time, so a random value in 0..1 starts each fire at
			// a different frame.
			anims[i].Play("VillageFire", 0, time);
		}
	}

	public override void Deactivate()
	{
		for (int i = 0; i < anims.Length; i++)
		{
			anims[i].enabled = false;
			anims[i].gameObject.SetActive(false);
		}
	}

}
