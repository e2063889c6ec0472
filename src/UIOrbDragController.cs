/*
 * Lets a UI orb be tapped or dragged over lane hotspots, and passes each pointer event on to
 * subscribers. Input is accepted only while CanDragOrb passes. A drag then moves the orb under the
 * pointer, tracks the farthest distance it has travelled, and raycasts to find which lane hotspot
 * lies beneath it. When the drag ends, subscribers run first, then the drag state is cleared, and
 * all lane effects are switched off one frame later. ResetPosition puts the orb back at its local
 * origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIOrbDragController : MonoBehaviour
    , IPointerClickHandler
    , IBeginDragHandler
    , IDragHandler
    , IEndDragHandler
    , IPointerDownHandler
    , IPointerEnterHandler
{
    public delegate void EventHandler(PointerEventData eventData);

    /// <summary>
    /// Each event starts with an empty delegate, so raising it needs no null check.
    /// </summary>
    public event EventHandler Click  = delegate { };
    public event EventHandler BeginDrag = delegate { };
    public event EventHandler Drag = delegate { };
    public event EventHandler EndDrag = delegate { };

    public enum ToggleUILaneEffectType
    {
        None,
        Single,
        All
    }

    /// <summary>
    /// Set by OnBeginDrag and cleared by OnEndDrag or ResetPosition. OnDrag and OnEndDrag ignore
    /// pointers that did not start a drag.
    /// </summary>
    public bool isDragStarted { get { return _isDragStarted; } }
    public Vector2 dragStartPosition { get; private set; }
    /// <summary>
    /// The largest screen distance from dragStartPosition reached during the current drag. It is
    /// reset to 0 at the start and at the end of each drag.
    /// </summary>
    public float maxDraggedDistance { get; private set; }

    /// <summary>
    /// The lane hotspot under the pointer at the last raycast, or null when there is none.
    /// </summary>
    public UILaneHotSpotController currentLaneHotSpot { get; private set; }
    private RectTransform rectTransform;
    private bool _isDragStarted;
    private bool isDraggable = true;

    #region Public

    public void SetIsDraggable(bool isDraggable)
    {
        this.isDraggable = isDraggable;
    }

    /// <summary>
    /// Does nothing when no hotspot is under the orb. When allLanes is set, every lane is toggled
    /// for the target type; otherwise only the current hotspot is, and it also receives the cannon
    /// flag.
    /// </summary>
    public void SetActivateLaneEffect(bool activateLaneEffect, bool allLanes, PlayerTargetType playerTargetType, bool isCannonSpell)
    {
        if (currentLaneHotSpot != null)
        {
            if (allLanes)
            {
                Singleton<UILaneHotSpotManager>.instance.ToggleAll(activateLaneEffect, playerTargetType);
            }
            else
            {
                currentLaneHotSpot.Toggle(activateLaneEffect, playerTargetType, isCannonSpell);
            }
        }
    }

    public void ResetPosition()
    {
        // Fetches the RectTransform here in case this runs before Awake.
        if (rectTransform == null)
        {
            rectTransform = GetComponent<RectTransform>();
        }
        rectTransform.localPosition = Vector3.zero;

        _isDragStarted = false;
        currentLaneHotSpot = null;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!CanDragOrb())
            return;

        // Stops tweens on this transform so that a running animation does not pull against the
        // pointer.
        Go.killAllTweensWithTarget(transform);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click that ends a drag is dropped, so Click fires only for taps.
        if (!CanDragOrb() || _isDragStarted)
            return;

        Click(eventData);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!CanDragOrb())
            return;

        _isDragStarted = true;
        dragStartPosition = eventData.position;
        maxDraggedDistance = 0;
        TitanAudioManager.GetCoreGameAudio().pickupOrb.Play();

        BeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!_isDragStarted)
            return;

        Vector3 worldPoint;
        Vector3 offset = new Vector3(0, 3f, 0);  //this vector is used to specify how much above the orb (UI element) we want the orb to be dragged.
        // The orb moves, and hotspots are rechecked, only when the screen point hits the plane of
        // the orb's rectangle. The distance is tracked either way.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out worldPoint))
        {
            rectTransform.position = worldPoint + offset;
            CheckHotSpots(eventData);
        }

        float distance = (eventData.position - dragStartPosition).magnitude;
        if (distance > maxDraggedDistance)
        {
            maxDraggedDistance = distance;
        }

        Drag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!_isDragStarted)
            return;

        // One last hotspot check, so that currentLaneHotSpot matches the drop point when EndDrag
        // subscribers read it.
        CheckHotSpots(eventData);

        EndDrag(eventData);
        _isDragStarted = false;
        dragStartPosition = Vector3.zero;
        maxDraggedDistance = 0;

        StartCoroutine(ToggleFalseNextFrame());
    }

    IEnumerator ToggleFalseNextFrame()
    {
        //Because we are dragging the orbs using "dragging handling code", when we let go, 
        // we witness the UndragOrb animation on the orbs in the orbBar!!
        // This 1-frame-later delay removes this behaviour

        yield return null;
        Singleton<UILaneHotSpotManager>.instance.ToggleAll(false);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {

    }

    #endregion

    #region Monobehaviour
    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }
    #endregion

    #region Private
    /// <summary>
    /// Raycasts all UI under the pointer. If several hotspots are hit, the last one in the results
    /// wins. When the hotspot changes, including to or from none, all lane effects are switched off
    /// first.
    /// </summary>
    private void CheckHotSpots(PointerEventData eventData)
    {
        UILaneHotSpotController newRaycastHit = null;
        List<RaycastResult> raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, raycastResults);
        for (int i = 0; i < raycastResults.Count; i++)
        {
            UILaneHotSpotController laneHotSpot = raycastResults[i].gameObject.GetComponent<UILaneHotSpotController>();
            if (laneHotSpot != null)
            {
                newRaycastHit = laneHotSpot;
            }
        }
        if (currentLaneHotSpot != newRaycastHit)
        {
            Singleton<UILaneHotSpotManager>.instance.ToggleAll(false);
        }

        currentLaneHotSpot = newRaycastHit;
    }

    private bool CanDragOrb()
    {
        // Requires the orb's own draggable flag, a session that is running and not paused, and a
        // tutorial state that allows input.
        return isDraggable && Singleton<GameSceneController>.instance.isInSession && !Singleton<GameSceneController>.instance.isPaused && Singleton<CoreGameTutorialController>.instance.isInteractable;
    }
    #endregion
}
