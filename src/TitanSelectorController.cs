/*
 * Runs a horizontal carousel of titan models. On show it creates one slot per non-dev titan,
 * sorted by selectorOrder and spaced slotDistance apart under slotParent, then shifts slotParent
 * so the selected titan sits at x zero. Dragging calls Move, which translates the row and records
 * recent velocities. Decelerate takes the largest recent velocity, projects a stopping point and
 * tweens to a slot position clamped to the row. The slot nearest targetPosition counts as active,
 * and ManualUpdate resets a slot's skin once it stops being active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TitanSelectorController : UIController.UIModule
{
    [SerializeField]
    TSScrollablePanelController scrollablePanelController;
    [SerializeField]
    Camera _worldCamera;
    public Camera worldCamera { get { return _worldCamera; } }
    [SerializeField]
    TitanSelectorSlotController prefab;
    [SerializeField]
    float slotDistance;
    [SerializeField, Header("Feel")]
    float damping;
    [SerializeField]
    GoEaseType easeType;
    [SerializeField]
    Transform slotParent;
    [SerializeField]
    Transform cameraStartTransform;
    [SerializeField]
    Transform cameraCloseUpTransform;
    [SerializeField]
    Transform shineTransform;
    [SerializeField]
    ParticleSystem particles;
    
    public TitanSelectorSlotController[] slotControllers { get; private set; }
    public bool isMoving { get; private set; }
    public GoTween decelerateTween { get; private set; }
    
    private Vector3 targetPosition;
    /// <summary>
    /// Ring buffer of the last 20 x deltas passed to Move; Decelerate reads it and clears it.
    /// </summary>
    private float[] velocityQueue = new float[20];
    /// <summary>
    /// Direction of the last nonzero delta, used by Decelerate when the highest recorded velocity
    /// is zero.
    /// </summary>
    private bool isVelocityPositive;
    private int velocityQueueIndex = 0;
    private TitanSelectorSlotController prevActiveTitanSlotController;
    /// <summary>
    /// Stops ResetTitanSkin from reloading the skin more than once; OnClickSetSkin clears it.
    /// </summary>
    private bool isSkinReset;

    public void Show(Action callback, Action OnCelebrate)
    {
        Show(delegate {
            CreateTitanSlots(OnCelebrate);
            //position everything
            for (int i = 0; i < slotControllers.Length; i++)
            {
                // Reference comparison against the selected titan's data; if no slot matches, the
                // row stays where it is.
                if (slotControllers[i].titanData == GameManager.instance.PlayerProfile.Model.SelectedTitan.Titan.titanData)
                {
                    Vector3 slotLocalPosition = slotControllers[i].transform.localPosition;
                    // Example: with slotDistance 10 and the selected titan in slot 3 at x 30, the
                    // parent shifts by -30. targetPosition receives the same value, so
                    // GetActiveTitanSlotController picks slot 3.
                    slotParent.transform.localPosition = targetPosition = slotParent.transform.localPosition - new Vector3(slotLocalPosition.x, 0, 0);
                    break;
                }
            }
            shineTransform.localScale = Vector3.zero;
            callback.SafeInvoke();
        });
    }

    public void CameraZoomIn(float duration)                                            
    {
        Go.to(worldCamera.transform, duration, new GoTweenConfig().position(cameraCloseUpTransform.position).rotation(cameraCloseUpTransform.rotation)
            .setEaseType(GoEaseType.SineInOut));
    }

    public void OnClickSetTitan(TitanData titanData)
    {
        for (int i = 0; i < slotControllers.Length; i++)
        {
            if (slotControllers[i].titanData == titanData)
            {
                // The target is the negated slot x. Existing tweens on slotParent are killed first
                // so two tweens do not drive it at once.
                targetPosition = new Vector3(-(slotControllers[i].transform.localPosition.x), 0, 0);
                Go.killAllTweensWithTarget(slotParent);
                decelerateTween = new GoTween(slotParent, damping, new GoTweenConfig().localPosition(targetPosition).setEaseType(easeType));
                Go.addTween(decelerateTween);
                isMoving = false;
                break;
            }
        }
    }

    public bool OnClickSetSkin(TitanData titanSelection, TitanSkinData SelectedSkin)
    {
        for (int i = 0; i < slotControllers.Length; i++)
        {
            if (slotControllers[i].titanData == titanSelection)
            {
                // Returns false while this model's mesh or texture status reads Loading, so the
                // caller knows the skin was not applied.
                if (slotControllers[i].modelController.meshLoadStatus == TSModelController.LoadStatus.Loading || slotControllers[i].modelController.textureLoadStatus == TSModelController.LoadStatus.Loading)
                {
                    return false;
                }
                TitanAudioManager.GetMainMenuAudio().uiSelectTitanOutfit.Play();
                isSkinReset = false;
                slotControllers[i].modelController.LoadTexture(SelectedSkin);
                return true;
            }
        }
        // Also returns true when no slot holds the given titan.
        return true;
    }

    public void ShowCelebration() {
        // The shine scales up from the zero set in Show to 1.2, after a 0.3 second delay.
        Go.to(shineTransform, .3f, new GoTweenConfig().scale(1.2f).setDelay(.3f));
        GetActiveTitanSlotController().modelController.ShowCelebrationAnimation();
        TitanAudioManager.GetMainMenuAudio().Unlock_Titan_Or_Outfit.Play();
        particles.Play();
    }

    public void ManualUpdate()
    {
        TitanSelectorSlotController activeTitanSlotController = GetActiveTitanSlotController();
        // When the active slot changes, the previous slot reverts to its starting skin.
        if (prevActiveTitanSlotController != activeTitanSlotController)
        {
            if (prevActiveTitanSlotController != null)
            {
                prevActiveTitanSlotController.ResetSkin();
            }
            prevActiveTitanSlotController = activeTitanSlotController;
        }

        for (int i = 0; i < slotControllers.Length; i++)
        {
            slotControllers[i].ManualUpdate();
        }

        shineTransform.Rotate(new Vector3(0, .0f, Time.deltaTime * 20));
    }

    public TitanSelectorSlotController GetActiveTitanSlotController()
    {
        TitanSelectorSlotController activeTitanSlotControllerRef = null;
        for (int i = 0; i < slotControllers.Length; i++)
        {
            // Picks the slot whose x is closest to -targetPosition.x, meaning the slot the row is
            // heading to rather than where it is now; ties keep the earlier slot. Example: target
            // -20 with slotDistance 10 selects slot 2 at x 20.
            if (activeTitanSlotControllerRef == null || 
                    (Mathf.Abs(slotControllers[i].transform.localPosition.x + targetPosition.x) < Mathf.Abs(activeTitanSlotControllerRef.transform.localPosition.x + targetPosition.x))
               ) {
                activeTitanSlotControllerRef = slotControllers[i];
            }
        }
        if (activeTitanSlotControllerRef != null)
        {
            return activeTitanSlotControllerRef;
        }
        "Cannot get active titan".LogError();
        return null;
    }

    /// <summary>
    /// Checks only mesh status, which CoLoadTexture also sets to Loading while a skin is being
    /// applied.
    /// </summary>
    public bool IsSkinsLoaded()
    {
        for (int i = 0; i < slotControllers.Length; i++)
        {
            if (slotControllers[i].modelController.meshLoadStatus != TSModelController.LoadStatus.Loaded)
            {
                return false;
            }
        }
        return true;
    }

    public void ResetTitanSkin()
    {
        if (!isSkinReset)
        {
            isSkinReset = true;
            GetActiveTitanSlotController().ResetSkin();
        }
    }

    /// <summary>
    /// Create titan 3d models for selector
    /// </summary>
    void CreateTitanSlots(Action OnCelebrate)
    {
        // The array is sized before sorting, which is fine because sorting does not change the
        // count.
        List<TitanData> titanDatas = Singleton<StaticDataManager>.instance.GetNonDevTitans();
        slotControllers = new TitanSelectorSlotController[titanDatas.Count];
        titanDatas = titanDatas.OrderBy(o => o.selectorOrder).ToList();
        for (int i = 0; i < titanDatas.Count; i++)
        {
            // Unowned titans show their first skin, so each titan needs at least one skin; owned
            // titans show their selected skin.
            TitanSkinData skinData = titanDatas[i].skins[0];
            if (GameManager.instance.PlayerProfile.Model.OwnedTitans.ContainsKey(titanDatas[i]))
            {
                skinData = GameManager.instance.PlayerProfile.Model.OwnedTitans[titanDatas[i]].SelectedSkinInfo.skin;
            }
            slotControllers[i] = InstantiateAndPlaceTitanSlot(titanDatas[i], skinData, i, titanDatas.Count, OnCelebrate);
        }
    }

    public TitanSelectorSlotController InstantiateAndPlaceTitanSlot(TitanData titanData, TitanSkinData titanSkinData, int slotIndex, int maxCount, Action OnCelebrate)
    {
        TitanSelectorSlotController newtitanSlotController = Instantiate<TitanSelectorSlotController>(prefab);
        newtitanSlotController.transform.SetParent(slotParent);
        // Slot i sits at x = slotDistance * i, so the row runs from 0 to slotDistance * (count -
        // 1).
        newtitanSlotController.transform.localPosition = new Vector3(slotDistance * slotIndex, 0, 0);
        newtitanSlotController.transform.localScale = Vector3.one;
        newtitanSlotController.Init(titanData, titanSkinData, OnCelebrate);
        return newtitanSlotController;
    }

    public void Move(Vector3 worldDelta)
    {
        Go.killAllTweensWithTarget(slotParent);
        isMoving = true;
        // The raw per-event x delta is used as the velocity, without dividing by frame time.
        float velocity = worldDelta.x;
        velocityQueue[velocityQueueIndex] = velocity;
        velocityQueueIndex++; 
        if (velocityQueueIndex >= velocityQueue.Length)
        {
            velocityQueueIndex = 0;
        }
        if (velocity > 0)
        {
            isVelocityPositive = true;
        } else if (velocity < 0)
        {
            isVelocityPositive = false;
        }
        // Transform.Translate defaults to the transform's own space.
        slotParent.Translate((Vector3.right) * velocity);
    }

    public void Decelerate()
    {
        isMoving = false;
        // Takes the largest-magnitude recent velocity and clears the buffer for the next drag.
        float speed = GetHighestVelocity(true);
        float currentSlotsX = slotParent.transform.localPosition.x;
        // Stopping distance v²/(2a), with damping as the deceleration; for example, speed 4 and
        // damping 2 give 4 units. The same damping value is also the tween duration.
        float decelerationDistance = (speed * speed) / (2 * damping);
        if (speed < 0)
        {
            decelerationDistance *= -1;
        }
        float objectiveX = decelerationDistance + currentSlotsX;
        // Floor of the projected position in slot units; for example, objectiveX -23 with
        // slotDistance 10 gives -3.
        float nearestSlotX = Mathf.Floor(objectiveX / slotDistance);
        float finalX;

        bool isClamped = false;
        // Rightward motion rounds up to the next slot boundary, leftward keeps the floor. The
        // clamp to between -(count-1) and 0 keeps the row within its first and last slot. With 5
        // slots and objective -23, moving left ends at -30 and moving right ends at -20.
        if (speed > 0 || (speed == 0 && isVelocityPositive))
        {
            finalX = slotDistance * ClampValue(nearestSlotX + 1, -(slotControllers.Length - 1), 0, out isClamped);
        }
        else if (speed < 0 || (speed == 0 && !isVelocityPositive))
        {
            finalX = slotDistance * ClampValue(nearestSlotX, -(slotControllers.Length - 1), 0, out isClamped);
        }
        else
        {
            finalX = objectiveX;
        }

        // Only x changes; y and z keep their current values.
        targetPosition = new Vector3(finalX, slotParent.localPosition.y, slotParent.localPosition.z);
        decelerateTween = new GoTween(slotParent, damping, new GoTweenConfig().localPosition(targetPosition).setEaseType(easeType));
        Go.addTween(decelerateTween);
    }

    /// <summary>
    /// Returns the signed value with the largest magnitude, for example -5 from [2, -5, 3]; when
    /// reset is true, entries are zeroed as they are read.
    /// </summary>
    float GetHighestVelocity(bool reset)
    {
        float velocity = 0;
        for (int i = 0; i < velocityQueue.Length; i++)
        {
            if (Mathf.Abs(velocityQueue[i]) > Mathf.Abs(velocity))
            {
                velocity = velocityQueue[i];
            }
            if (reset)
            {
                velocityQueue[i] = 0;
            }
        }
        return velocity;
    }

    float ClampValue(float value, float min, float max, out bool isClamped)
    {
        float clampedValue = Mathf.Clamp(value, min, max);
        // Reports whether the clamp changed the value.
        isClamped = (value != clampedValue);
        return clampedValue;
    }
}
