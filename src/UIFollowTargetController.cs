/*
 * Keeps this UI object over a world-space target by projecting the target through the game camera
 * and back through the UI camera each frame.
 */
using UnityEngine;

public class UIFollowTargetController : MonoBehaviour
{
    /// <summary>
    /// The target transform
    /// </summary>
    [SerializeField]
    private Transform targetTransform;
    Vector3 offSet;
    Camera gameCamera;
    Camera uiCamera;
    Transform mTrans;


    public void Init(Transform targetTransform, Vector3 offset, Camera worldCamera) {
        this.targetTransform = targetTransform;
        offSet = offset;
        gameCamera = worldCamera;
    }
    public void Update() {
        if (uiCamera == null) {
            FindCamera();
        }

        Vector3 pos = gameCamera.WorldToViewportPoint(targetTransform.position);
        // The offset is added in viewport units, so 0.1 in x shifts the object by a tenth of the
        // screen width.
        transform.position = uiCamera.ViewportToWorldPoint(pos + offSet);


        Vector3 v = mTrans.localPosition;
        // Local z is zeroed so the object stays flat in its parent's plane.
        v.z = 0f;
        mTrans.localPosition = v;
    }

    void Awake()
    {
        mTrans = transform;
        FindCamera();
    }

    void FindCamera()
    {
        uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    protected virtual void OnUpdate(bool isVisible) { }
}
