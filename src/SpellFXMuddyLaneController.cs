/*
 * Drives a per-lane muddy-lane spell effect with a looping sustain sound. Start hides every lane
 * animator, Activate shows the one for the given lane and starts or ends its sequence, and
 * Deactivate lets running lanes play out, waits, then hides them all and returns to the pool. The
 * sound is stopped on destroy unless the application is quitting or the interface data isn't
 * ready.
 */
using UnityEngine;
using System.Collections;

public class SpellFXMuddyLaneController : ISustainVFXController
{
	[SerializeField]
	private Animator[] animators;

	[SerializeField]
	private Renderer[] disableOnLowEnd;

	private bool isApplicationQuitting = false;

	void Start()
	{
		if (!InitDevice.isHighEnd)
		{
			for (int i = 0; i < disableOnLowEnd.Length; i++)
			{
				disableOnLowEnd[i].enabled = false;
			}
		}

		for (int i = 0; i < animators.Length; i++)
		{
			animators[i].enabled = false;
			animators[i].gameObject.SetActive(false);
		}
	}

	void OnDestroy()
	{
		if (!isApplicationQuitting && InterfaceStaticData.isReady)
		{
			TitanAudioManager.GetSpellAudio(1).sustain.Stop();
		}
	}

	override public void Activate(UnitController unitController) {}
	override public void Activate(LaneController laneController, PlayerController sender)
	{
		TitanAudioManager.GetSpellAudio(1).sustain.Play();
		
		ActivateOnLane(laneController.laneID, sender);
	}

	private void ActivateOnLane(int laneID, PlayerController sender)
	{
	    // The animator array is indexed by lane ID; a z scale of -1 mirrors the effect for a
	    // sender that isn't the local player.
	    Vector3 scale = this.animators[laneID].transform.localScale;
		if (!sender.isLocalPlayer)
	        scale.z = -1;
	    else
	        scale.z = 1;

	    this.animators[laneID].transform.localScale = scale;

		this.animators[laneID].enabled = true;
		this.animators[laneID].gameObject.SetActive(true);
		AnimatorStateInfo state = this.animators[laneID].GetCurrentAnimatorStateInfo(0);

		if (state.IsName("Idle"))
		{
			this.animators[laneID].Play("LeadIn");
			transform.position = Vector3.zero;
		}
		else 
		{
			// Activating a lane already tagged Active sends it to its out sequence instead of
			// restarting it.
			if (state.IsTag("Active"))
			{
				this.animators[laneID].SetTrigger("GoToOut");
			}
		}
	}

	public override void Deactivate()
	{
		StartCoroutine(CoDeactivate());
	}

	IEnumerator CoDeactivate()
	{
		TitanAudioManager.GetSpellAudio(1).sustain.Stop(0.5f);

		for (int i = 0; i < animators.Length; i++)
		{
			AnimatorStateInfo state = animators[i].GetCurrentAnimatorStateInfo(0);
			if (state.IsName("Sustain") || state.IsName("LeadIn"))
				animators[i].SetTrigger("GoToOut");
		}

		// The 1.5 s wait lets out animations play before everything is hidden; the Stop after it
		// cuts any sound left from the 0.5 s fade.
		yield return new WaitForSeconds(1.5f);

		TitanAudioManager.GetSpellAudio(1).sustain.Stop();

		ResetPoolable();

		for (int i = 0; i < animators.Length; i++)
		{
			animators[i].enabled = false;
			animators[i].gameObject.SetActive(false);
		}

		ReturnToPool();
	}

	void OnApplicationQuit()
	{
		isApplicationQuitting = true;
	}
}
