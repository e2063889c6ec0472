/*
 * Camera rig for the ancient screen: it passes tween-in to the child FOV component found in Awake,
 * and shakes its own position.
 */
using UnityEngine;

public class UIAncientScreenCam : MonoBehaviour
{
    private AncientScreenCamFOV camFov;

    void Awake()
    {
        camFov = GetComponentInChildren<AncientScreenCamFOV>();
    }

    public void TweenInCamera()
    {
        camFov.TweenIn();
    }

    public void ImpactShake(float magnitude)
    {
         // The magnitude applies equally to all three axes. The shake lasts 1 second with an
         // ExpoOut ease.
         Go.to(this.transform, 1.0f, new GoTweenConfig().shake(Vector3.one * magnitude, GoShakeType.Position, 1, false).setEaseType(GoEaseType.ExpoOut));
    }
}
