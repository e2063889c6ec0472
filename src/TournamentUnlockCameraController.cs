/*
 * Each frame casts a ray along this object's forward axis and starts fading the FadeDownAlpha
 * component on the hit collider, if it has one.
 */
using System.Collections.Generic;
using UnityEngine;

public class TournamentUnlockCameraController : MonoBehaviour
{
	[SerializeField]
	private float raycastDistance;

	[SerializeField]
	private LayerMask raycastMask;

	[SerializeField]
	private Camera uiCam;

	private List<FadeDownAlpha> faders = new List<FadeDownAlpha>();

	private void Start()
	{
	}

	private void Update()
	{
		RaycastHit hitInfo;
		// Only colliders on the configured layers within range can be hit.
		if (Physics.Raycast(base.transform.position, base.transform.forward, out hitInfo, raycastDistance, raycastMask))
		{
			FadeDownAlpha component = hitInfo.collider.GetComponent<FadeDownAlpha>();
			// The faders list makes each component fade only once, however often the ray hits it.
			if (component != null && !faders.Contains(component))
			{
				component.FadeDown();
				faders.Add(component);
			}
		}
	}
}
