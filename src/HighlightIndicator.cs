/*
 * Keeps a pointer graphic beside a target. Set fixes the angle and distance once, and each frame
 * the indicator moves to the target's world position. Set must run before the first Update,
 * because Update reads _data.
 */
using UnityEngine;

public class HighlightIndicator : MonoBehaviour
{
    [SerializeField]
    private Transform _objectToRotate;
    [SerializeField]
    private Transform _objectToInverseRotate;

    private IndicatorData _data;
    private Transform _transform;

    private void Awake()
    {
        _transform = transform;
    }

    public void Set(IndicatorData data)
    {
        _data = data;
        // The root turns by localAngle while _objectToInverseRotate gets the opposite angle.
        // _objectToRotate sits localDistance along negative local x, so a distance of 2 places it
        // 2 units back.
        _transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, data.localAngle));
        _objectToInverseRotate.localRotation = Quaternion.Euler(new Vector3(0f, 0f, -data.localAngle));
        _objectToRotate.localPosition = new Vector3(-data.localDistance, 0f, 0f);
    }

    private void Update()
    {
        _transform.position = _data.indicatedTransform.position;
    }

    public class IndicatorData
    {
        public readonly Transform indicatedTransform;
        public readonly float localDistance;
        public readonly float localAngle;

        public IndicatorData(Transform indicatedTransform, float localDistance, float localAngle)
        {
            this.indicatedTransform = indicatedTransform;
            this.localDistance = localDistance;
            this.localAngle = localAngle;
        }
    }
}
