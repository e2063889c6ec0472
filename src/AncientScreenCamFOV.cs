using UnityEngine;

/// <summary>
/// The ancient screen's camera: TweenIn opens it from a wide view onto its own field of view.
/// </summary>
[RequireComponent(typeof(Camera))]
public class AncientScreenCamFOV : MonoBehaviour
{
    [SerializeField]
    private float startFieldOfView = 90f;

    [SerializeField]
    private float duration = 1.5f;

    public void TweenIn()
    {
        Camera cam = GetComponent<Camera>();
        float fieldOfView = cam.fieldOfView;
        cam.fieldOfView = startFieldOfView;
        Go.to(cam, duration, new GoTweenConfig().floatProp("fieldOfView", fieldOfView).setEaseType(GoEaseType.ExpoOut));
    }
}
