/*
 * Grows a hydra's extra heads as it kills. Init shrinks every neck bone to near-zero scale and
 * resets headCount. Each kill notification, including any TriggerSpecificAnimation call whatever
 * its clip name, tweens one bone back to full size.
 */
using UnityEngine;

public class HydraAnimationController : UnitAnimationController
{
	private BoneLocatorScript[] neckBones;
	private int headCount = 1;
	private Vector3 minScale = Vector3.one * 0.0001f;
	private GoEaseType easeScale = GoEaseType.BounceOut;

	public override void Init(UnitController unitController)
	{
	    this.unitController = unitController;
	    headCount = 1;
	    neckBones = unitController.modelController.activeModel.GetComponentsInChildren<BoneLocatorScript>();
	    for (int i = 0; i < neckBones.Length; i++)
	    {
	        neckBones[i].transform.localScale = minScale;
	    }
	    anim = unitController.modelController.GetAnimationComponent();
	    normalAttackSpeed = 1.0f/unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
	    normalRunSpeed = 1.0f/unitController.stats.GetStatValue(DestructibleStatType.MovementSpeed);
	    state = UnitState.None;

	    if (!flashController)
	    {
	        flashController = GetComponentInChildren<UnitImpactFlashController>();
	    }

	    flashController.Init(unitController);
	}

    public override double TriggerSpecificAnimation(string animationClipName)
    {
        OnTargetUnitKilled();
        return 0.0;
    }

    public override void OnTargetUnitKilled()
    {
        if (headCount <= 2)
        {
            ScaleNeckBoneUp();
        }
    }
    private void ScaleNeckBoneUp()
    {
        float delay = 1f;
        headCount++;

        // The first growth (headCount 2) uses bone 1 and the second (headCount 3) uses bone 0.
        // After that OnTargetUnitKilled stops growing bones, so at most two grow and neckBones
        // needs at least two entries.
        int idx = 1;
        if (headCount == 3)
        {
            idx = 0;
        }

        Go.to(neckBones[idx].transform, delay, new GoTweenConfig().scale(Vector3.one).setEaseType(easeScale));
    }
}
