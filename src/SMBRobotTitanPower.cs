/*
 * Turns off the robot titan's laser when the animator leaves this state; before Init supplies the
 * controller, exits do nothing.
 */
using UnityEngine;

public class SMBRobotTitanPower : StateMachineBehaviour
{
	private RobotTitanPowerFXController fxController;
	private bool isInited;
	
	public void Init(RobotTitanPowerFXController fxController)
	{
		this.fxController = fxController;
		isInited = true;
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if(!isInited) return;

		fxController.DisableLaser();
	}
}
