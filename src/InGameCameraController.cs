using System.Collections;
using UnityEngine;

/// <summary>
/// The match camera (a Camera on the same object). Shakes move its transform around the position
/// it had at start: Shake for a while after a delay, ManualShake for one frame (a rolling boulder
/// calls it every frame); ResetShakePosition puts it back.
/// </summary>
public class InGameCameraController : Singleton<InGameCameraController>
{
    private Vector3 restPosition;

    void Awake()
    {
        restPosition = transform.localPosition;
    }

    public void Shake(float magnitude, float duration, float delay)
    {
        StartCoroutine(CoShake(magnitude, duration, delay));
    }

    IEnumerator CoShake(float magnitude, float duration, float delay)
    {
        if (delay > 0f)
            yield return new WaitForSeconds(delay);
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            ManualShake(magnitude * (1f - t / duration));
            yield return null;
        }
        ResetShakePosition();
    }

    public void ManualShake(float magnitude)
    {
        transform.localPosition = restPosition + new Vector3(Random.Range(-magnitude, magnitude), Random.Range(-magnitude, magnitude), Random.Range(-magnitude, magnitude));
    }

    public void ResetShakePosition()
    {
        transform.localPosition = restPosition;
    }
}
