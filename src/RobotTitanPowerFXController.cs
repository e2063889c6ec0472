using UnityEngine;

/// <summary>
/// A titan power that fires a laser: Show switches the laser on and plays the impact; the
/// SMBRobotTitanPower behaviour of the titan's power state switches it off when the state ends.
/// </summary>
public class RobotTitanPowerFXController : TitanPowerFXController
{
	[SerializeField]
	private Renderer[] laserRenderers;

	public override void Init(TitanAnimationController animationController)
	{
		base.Init(animationController);
		anim = GetComponentInChildren<Animator>();
		SMBRobotTitanPower behaviour = anim ? anim.GetBehaviour<SMBRobotTitanPower>() : null;
		if (behaviour != null)
		{
			behaviour.Init(this);
		}
		DisableLaser();
	}

	public override void Show()
	{
		ToggleLaser(true);
		if (anim)
		{
			anim.enabled = true;
			anim.Play("impact", 0, 0f);
		}
	}

	public override void Stop()
	{
		base.Stop();
		DisableLaser();
	}

	public void DisableLaser()
	{
		ToggleLaser(false);
	}

	private void ToggleLaser(bool toggle)
	{
		for (int i = 0; i < laserRenderers.Length; i++)
		{
			laserRenderers[i].enabled = toggle;
		}
	}
}
