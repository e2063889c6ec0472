/*
 * Sustain effect scaled to the unit's lane when activated; Deactivate resets it and returns it to
 * the pool.
 */
using UnityEngine;

public class SpellFXFastRunController : ISustainVFXController {

    [SerializeField]
    private int particleCount;
    private ParticleSystem particles;

    [SerializeField]
    private Renderer spellMarker;

    private void Awake() {
    }

    public override void Activate(UnitController unitController) {
        ScaleToLane(unitController.lane);

        if (spellMarker) {
            // The authored scale is cached before zeroing so the 0.2-second back-out tween grows
            // the marker back to that size.
            var cachedScale = spellMarker.transform.localScale;
            spellMarker.transform.localScale = Vector3.zero;
            Go.to(spellMarker.transform, 0.2f, new GoTweenConfig().scale(cachedScale,false).setEaseType(GoEaseType.BackOut));
        }
    }

    public override void Deactivate() {
        Cleanup();
    }

    private void Cleanup() {
        ResetPoolable();
        ReturnToPool();
    }

	public override void Activate (LaneController laneController, PlayerController sender)
	{

	}
}
