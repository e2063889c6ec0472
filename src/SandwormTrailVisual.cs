using UnityEngine;

/// <summary>
/// The sand trail a sandworm leaves while it moves underground: its model's genericUnitVisual.
/// SandwormAnimationController plays it when the worm runs and stops it for a bite or a capture.
/// </summary>
public class SandwormTrailVisual : GenericUnitVisual
{
    private ParticleSystem[] particles;

    void Awake()
    {
        particles = GetComponentsInChildren<ParticleSystem>();
    }

    public override void Activate(UnitController unitController)
    {
    }

    public override void Play()
    {
        for (int i = 0; i < particles.Length; i++)
            particles[i].Play();
    }

    public override void Stop()
    {
        for (int i = 0; i < particles.Length; i++)
            particles[i].Stop();
    }
}
