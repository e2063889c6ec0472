using UnityEngine;

/// <summary>
/// The burst where a boulder ends (at the end of its lane or against another boulder): placed
/// there at the lane's scale, it shakes the camera and goes back to its pool when done.
/// </summary>
public class SpellFXBoulderExplosion : Poolable
{
    public const float Duration = 2f;

    public void Init(Vector3 position, PlayerController caster, LaneController lane)
    {
        gameObject.transform.position = position;
        gameObject.transform.localScale = Vector3.one * lane.GetLogicalScaleFactor();
        Singleton<InGameCameraController>.instance.Shake(0.2f, 0.4f, 0f);
        Invoke("ReturnToPool", Duration);
    }
}
