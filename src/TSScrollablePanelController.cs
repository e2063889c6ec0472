/*
 * Turns press and drag events into world positions on a plane at the camera's distance from the
 * slot parent. It exposes the movement between the last two drag events as worldDelta, along with
 * press and drag flags. Init must run before any input arrives, since it sets the camera and the
 * distance.
 */
using UnityEngine;

public class TSScrollablePanelController : MonoBehaviour
{
    public bool isPressed { get; private set; }
    public bool isDragging { get; private set; }
    /// <summary>
    /// Difference between the last two recorded positions. It is zero after a press, a release or
    /// ResetLastWorldPosition, which lets a caller consume one delta without applying it twice.
    /// </summary>
    public Vector3 worldDelta { get { return worldPosition - lastWorldPositon; } }

    private Vector3 worldPosition;
    private Vector3 lastWorldPositon;
    private float cameraDistance;
    private Camera worldCamera;

    public void Init(Camera worldCamera, Transform slotParent)
    {
        // The distance is measured once here, so moving the camera or slot parent later keeps the
        // old depth for conversions.
        cameraDistance = Vector3.Distance(worldCamera.transform.position, slotParent.transform.position);
        this.worldCamera = worldCamera;
    }

    public void ResetLastWorldPosition()
    {
        lastWorldPositon = worldPosition;
    }

    void OnDrag(Vector2 delta)
    {
        isDragging = true;
        Vector2 screenPos = UICamera.currentTouch.pos;
        // The previous position is shifted before the new one is computed, so worldDelta covers
        // exactly one drag event.
        lastWorldPositon = worldPosition;
        worldPosition = worldCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, cameraDistance));
    }

    void OnPress(bool press)
    {
        isPressed = press;
        if (press)
        {
            Vector2 screenPos = UICamera.currentTouch.pos;
            worldPosition = lastWorldPositon = worldCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, cameraDistance));
        }
        else
        {
            // Releasing zeroes both positions, so worldDelta is zero until the next drag.
            worldPosition = lastWorldPositon = Vector3.zero;
            isDragging = false;
        }
    }
}
