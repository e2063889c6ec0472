/*
 * Loops a hand hint from an orb slot to a lane. StartAnimation stores the slot, the lane and the
 * side, then starts CoAnimate. Each cycle fades and scales the hand in at the orb, moves it to the
 * lane, fades it out and pauses, all timed in real seconds. StopAnimation ends the loop, clears
 * the hand's tweens and hides the image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIHelperHandController : MonoBehaviour
{
    private const float animationEaseTime = 0.3f;
    private const float animationTime = 1;
    private const float animationDelay = 2;

    private RectTransform rectTransform;

    private int orbSlotIndex;

    private int laneID;

    private bool toLocalPlayersField;

    private Image image;

    private Coroutine coroutineAnimate;

    public void StartAnimation(int orbSlotIndex, int laneID, bool toLocalPlayersField)
    {
        this.orbSlotIndex = orbSlotIndex;
        this.laneID = laneID;
        this.toLocalPlayersField = toLocalPlayersField;

        coroutineAnimate = StartCoroutine(CoAnimate());
    }

    public void StopAnimation()
    {
        if (coroutineAnimate != null)
        {
            StopCoroutine(coroutineAnimate);
        }

        Go.killAllTweensWithTarget(image);
        Go.killAllTweensWithTarget(rectTransform);
        image.enabled = false;
    }

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        image = GetComponentInChildren<Image>();
        // Hidden until the first cycle enables it.
        image.enabled = false;
    }

    public IEnumerator CoAnimate()
    {
        while (true)
        {
            // Positions are read again each cycle, so a moved orb or lane takes effect on the next
            // pass.
            var startPosition = Singleton<UIOrbPanelController>.instance.GetUIOrbPosition(orbSlotIndex);
            var endPosition = Singleton<UILaneHotSpotManager>.instance.GetLanePosition(laneID);
            // Shifts the target 30 units left when toLocalPlayersField is true, else 30 units
            // right.
            endPosition.x += toLocalPlayersField ? -30 : 30;

            image.enabled = true;
            image.color = new Color(1, 1, 1, 0);

            rectTransform.position = startPosition;
            rectTransform.localScale = Vector3.one * 1.5f;

            Go.to(image, 0.15f, new GoTweenConfig()
                .colorProp("color", Color.white)
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));

            Go.to(rectTransform, animationEaseTime, new GoTweenConfig()
                .scale(1)
                .setEaseType(GoEaseType.BackOut)
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));

            // One cycle is a 0.8 s hold (2 × 0.4), a 1 s move, a 0.3 s fade-out and a 2 s pause,
            // about 4.1 real seconds.
            yield return StartCoroutine(WaitForRealSeconds(animationDelay * 0.4f));

            Go.to(rectTransform, animationTime, new GoTweenConfig()
                .vector3Prop("position", endPosition)
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));

            yield return StartCoroutine(WaitForRealSeconds(animationTime));

            Go.to(image, 0.15f, new GoTweenConfig()
                .colorProp("color", new Color(1, 1, 1, 0))
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));

            Go.to(rectTransform, 0.15f, new GoTweenConfig()
                .scale(1.2f)
                .setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));

            yield return StartCoroutine(WaitForRealSeconds(animationEaseTime));
            image.enabled = false;

            yield return StartCoroutine(WaitForRealSeconds(animationDelay));
        }
    }

    /// <summary>
    /// Counts realtimeSinceStartup, so waits keep the same pace at any time scale; a time of zero
    /// or less returns without yielding a frame.
    /// </summary>
    private IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
}
