using UnityEngine;

/// <summary>
/// Keeps a HUD element over a world object: its screen point through the main camera, mapped onto
/// the game canvas. The owner calls ManualUpdate once a frame; with nothing to follow it stays put.
/// The main camera is looked up once, not every frame.
/// </summary>
public class uGUIFollowGameObject : MonoBehaviour
{
    private Transform target;
    private Vector3 offset;
    private Camera gameCamera;

    public void SetObjectToFollow(Transform target, Vector3 offset)
    {
        this.target = target;
        this.offset = offset;
    }

    public void ManualUpdate()
    {
        if (target == null)
            return;

        if (gameCamera == null)
            gameCamera = Camera.main;
        UIGameController ui = Singleton<UIGameController>.instance;
        Vector2 screenPoint = gameCamera.WorldToScreenPoint(target.position + offset);
        Vector3 position;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(ui.GetRectTransform(), screenPoint, ui.GetCanvas().worldCamera, out position))
            transform.position = position;
    }
}
