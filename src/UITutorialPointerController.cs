/*
 * Bobs a pointer image between its first recorded position and that position plus offSet while
 * animating, and hides the image when stopped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITutorialPointerController : MonoBehaviour
{
    [SerializeField]
    private Vector3 offSet;

    [SerializeField]
    private float animationTime;

    private RectTransform rectTransform;

    private Image image;

    private Vector3 defaultPosition;

    private bool isPositionSet;

    public void StartAnimating()
    {
        // Recorded only once, so later calls bob around the original spot even after a mid-way
        // stop. For example, (100, 200, 0) with offSet (0, 20, 0) moves to (100, 220, 0) and back.
        if (!isPositionSet)
        {
            defaultPosition = rectTransform.position;
            isPositionSet = true;
        }

        image.enabled = true;
        Go.to(rectTransform, animationTime, new GoTweenConfig()
            .position(defaultPosition + offSet)
            .setEaseType(GoEaseType.QuadInOut)
            .setIterations(-1, GoLoopType.PingPong)
            .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));
    }

    public void StopAnimating()
    {
        Go.killAllTweensWithTarget(rectTransform);
        image.enabled = false;
    }

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        image = GetComponentInChildren<Image>();
        image.enabled = false;
    }
}
