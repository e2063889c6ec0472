/*
 * On each state entry, picks an idle variant and writes the same value to every animator given
 * through Init, keeping them in step.
 */
using UnityEngine;

public class SMBRandomIdle : StateMachineBehaviour
{
	const string parameterName = "IdleVariant";
	public Animator[] animsToSet;
	float variationProbability = 0.2f;

	public void Init(Animator[] anims)
	{
		animsToSet = anims;
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		int newValue = 0;
		
		// About one entry in five picks a variant from 1 to 3, since integer Range excludes 4;
		// otherwise the value is 0.
		if (Random.value <= variationProbability)
		{
			newValue = Random.Range(1, 4);
		}
		
		if (animsToSet == null)
		{
			Debug.Log("null");
			return;
		}
		
		for (int i = 0; i < animsToSet.Length; i++)
		{
			animsToSet[i].SetInteger(parameterName, newValue);
		}
	}
}
