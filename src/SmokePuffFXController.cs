/*
 * Plays a pooled smoke puff at an impact point. Init moves it to the target's position or a given
 * position, scales it to the lane, then Activate shows the renderers and starts the animator. A
 * cleanup coroutine restarts on each activation. It asks the animator to deactivate when ready,
 * waits three seconds, then resets the object and returns it to the pool.
 */
using UnityEngine;
using System.Collections;

public class SmokePuffFXController : IImpactVFXController {

    [SerializeField]
    private ParticleSystem particles;

    [SerializeField]
    private Animator _anim;
    [SerializeField]
    private MeshRenderer[] _renderers;

    /// <summary>
    /// Holds the running cleanup so that a second activation stops the old coroutine, which would
    /// otherwise return the object to the pool early.
    /// </summary>
    private Coroutine _coCleanup = null;
    private void Awake() {
        if (!particles) {
            particles = GetComponentInChildren<ParticleSystem>();
        }
    }

    /// <summary>
    /// The object starts hidden with its animator off, and only Activate turns them on.
    /// </summary>
    private void Start() {
        _anim.enabled = false;
        foreach (var renderer in _renderers)
        {
            renderer.enabled = false;
        }
    }

    private void Activate() {
        if (_coCleanup != null)
            StopCoroutine(_coCleanup);

        foreach (var renderer in _renderers)
        {
            renderer.enabled = true;
        }
        _anim.enabled = true;
        _anim.SetTrigger("ActivateImmediately");
        _coCleanup = StartCoroutine(Cleanup(3));
    }

    private void Deactivate() {
        _anim.SetTrigger("DeactivateWhenReady");
    }

    public override void Init(IDestructibleController target, PlayerController caster, LaneController lane, float impactTime) {
        Init(target.GetTransform().position,caster,lane,impactTime);
    }

    public override void Init(Vector3 worldPosition, PlayerController caster, LaneController lane, float impactTime)
    {
        transform.position = worldPosition;    
        ScaleToLane(lane);
        Activate();
    }

    public void ScaleToLane(LaneController lane) {
        transform.localScale = Vector3.one * LaneManager.instance.GetLane(lane.laneID).GetLogicalScaleFactor();
    }

    private IEnumerator Cleanup(float delay) {
        Deactivate();
        yield return new WaitForSeconds(delay);
        ResetPoolable();
        ReturnToPool();
    }

    public override void ResetPoolable()
    {
        _anim.enabled = false;
        _anim.StopPlayback();
    }

    protected override void ToggleAnimator(bool toggle) {
    }
}
