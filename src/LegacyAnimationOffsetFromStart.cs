using UnityEngine;

[RequireComponent(typeof(Animation))]
public class LegacyAnimationOffsetFromStart : MonoBehaviour {

	/// <summary>
	/// Starts the clip at a random point so copies placed together do not animate in step.
	/// </summary>
	void Start () {
		// Get the animation component
		Animation animation = GetComponent<Animation>();
		// Get its name
		string name = animation.clip.name;
		// Get the animation state
		animation[name].time = Random.Range(0f, animation.clip.length);
	}
	
}
