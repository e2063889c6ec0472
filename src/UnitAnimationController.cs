using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a unit's clips on the legacy Animation of its model. SetNextAnimationState marks the new
/// state and the next Update plays it (subclasses may play it at once); an attack clip is timed so
/// that it ends at the unit's attackStartTime, when the hit lands. A freeze stops the clips until
/// it is gone. This base plays the plain clips "run", "idle", "attack", "capture" and "die"; the
/// unit types with other clips derive from it.
/// </summary>
public class UnitAnimationController : MonoBehaviour
{
    protected UnitController unitController;
    protected Animation anim;
    protected float normalAttackSpeed;
    protected float normalRunSpeed;
    protected float attackOffset;
    protected UnitState state;
    protected bool triggerNextAnimation;
    protected bool hasCaptureIdle;

    public UnitImpactFlashController flashController;

    public virtual void Init(UnitController unitController)
    {
        this.unitController = unitController;
        anim = unitController.modelController.GetAnimationComponent();
        normalAttackSpeed = 1f / unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
        normalRunSpeed = 1f / unitController.stats.GetStatValue(DestructibleStatType.MovementSpeed);
        state = UnitState.None;
        triggerNextAnimation = false;
        if (!flashController)
            flashController = GetComponentInChildren<UnitImpactFlashController>();
        // Only a model that has a mesh to flash carries a flash controller.
        if (flashController)
            flashController.Init(unitController);
        attackOffset = Random.Range(0f, 0.05f);
    }

    public virtual void SetNextAnimationState(UnitState newState)
    {
        state = newState;
        triggerNextAnimation = true;
    }

    void Update()
    {
        if (triggerNextAnimation && anim)
            TriggerNextAnimation();
    }

    public virtual void TriggerNextAnimation()
    {
        CancelInvoke("PlayAttackAnimation");
        bool frozen = IsFrozen();
        switch (state)
        {
            case UnitState.Attack:
                if (unitController.attackStartTime > NetworkSingleTon<TimeManager>.instance.networkTime)
                {
                    // The clip is started so far in that it ends when the hit lands.
                    float delay = (float)(unitController.attackStartTime - NetworkSingleTon<TimeManager>.instance.networkTime);
                    anim["attack"].speed = frozen ? 0f : 1f;
                    anim["attack"].time = Mathf.Max(0f, anim["attack"].length - delay);
                    anim.CrossFade("attack", 0.1f);
                    Invoke("PlayAttackAnimation", delay + attackOffset);
                }
                else
                {
                    PlayAttackAnimation();
                }
                break;
            case UnitState.Move:
                anim["run"].speed = frozen ? 0f : 1f;
                anim.CrossFade("run", 0.2f);
                break;
            case UnitState.Idle:
            case UnitState.Fortifying:
                anim["idle"].speed = frozen ? 0f : 1f;
                anim.CrossFade("idle", 0.2f);
                break;
            case UnitState.Capturing:
                anim["capture"].speed = frozen ? 0f : 1f;
                anim.CrossFade("capture", 0.2f);
                break;
        }
        triggerNextAnimation = false;
    }

    /// <summary>
    /// One attack clip scaled to the unit's time between attacks; nothing while frozen.
    /// </summary>
    protected virtual void PlayAttackAnimation()
    {
        if (IsFrozen())
            return;
        float secondsPerAttack = 1f / unitController.stats.GetStatValue(DestructibleStatType.AttackSpeed);
        anim["attack"].speed = anim["attack"].length / secondsPerAttack;
        anim["attack"].time = 0f;
        anim.Play("attack");
    }

    public virtual void ConditionAdded(DestructibleCondition condition)
    {
        if (condition is DestructibleFreezeCondition && IsFrozen())
            SetClipSpeed(0f);
    }

    /// <summary>
    /// Speeds come back once no freeze is left (or a spell shield overrides it); the end of an
    /// attack or movement speed change resets that clip's speed unless the unit is frozen.
    /// </summary>
    public virtual void ConditionRemoved(DestructibleCondition condition)
    {
        if (condition is DestructibleFreezeCondition)
        {
            if (!IsFrozen())
                SetClipSpeed(1f);
        }
        else if (condition is DestructibleStatCondition && !IsFrozen())
        {
            DestructibleStatType statType = ((DestructibleStatCondition)condition).statType;
            if (statType == DestructibleStatType.AttackSpeed)
                anim["attack"].speed = 1f;
            else if (statType == DestructibleStatType.MovementSpeed)
                anim["run"].speed = 1f;
        }
    }

    public virtual void Die()
    {
        CancelInvoke("PlayAttackAnimation");
        state = UnitState.None;
        triggerNextAnimation = false;
        anim["die"].speed = 1f;
        anim.CrossFade("die", 0.1f);
    }

    public virtual void OnRemove()
    {
        CancelInvoke("PlayAttackAnimation");
        StopAllCoroutines();
        triggerNextAnimation = false;
        if (unitController != null && unitController.modelController.activeModel)
            unitController.modelController.activeModel.ResetScale();
    }

    /// <summary>
    /// The unit changed side: replay the current state for the new facing.
    /// </summary>
    public virtual void OnConverted()
    {
        triggerNextAnimation = true;
    }

    public virtual void OnTargetUnitKilled()
    {
    }

    /// <summary>
    /// Plays the named clip once and returns its length, the delay the caller waits for the
    /// effect; an empty name plays nothing.
    /// </summary>
    public virtual double TriggerSpecificAnimation(string animationClipName)
    {
        if (string.IsNullOrEmpty(animationClipName))
            return 0;
        CancelInvoke("PlayAttackAnimation");
        anim[animationClipName].speed = 1f;
        anim[animationClipName].time = 0f;
        anim.Play(animationClipName);
        return anim[animationClipName].length;
    }

    public Animation GetAnimationComponent()
    {
        return anim;
    }

    /// <summary>
    /// The unit is swallowed: after the delay its model shrinks away (ModelInfo.ResetScale brings
    /// it back).
    /// </summary>
    public void DoGetEatenAnimation(float delay)
    {
        StartCoroutine(CoGetEaten(delay));
    }

    IEnumerator CoGetEaten(float delay)
    {
        yield return new WaitForSeconds(delay);
        ModelInfo model = unitController.modelController.activeModel;
        if (model)
            Go.to(model.transform, 0.2f, new GoTweenConfig().scale(Vector3.zero));
    }

    protected IEnumerator CoPlayAnimationAfterDelay(string clipName, float delay, float fadeLength)
    {
        yield return new WaitForSeconds(delay);
        anim[clipName].speed = 1f;
        anim.CrossFade(clipName, fadeLength);
    }

    protected bool IsFrozen()
    {
        return unitController.conditions.GetCondition<DestructibleFreezeCondition>() != null
            && unitController.conditions.GetCondition<DestructibleSpellShieldCondition>() == null;
    }

    void SetClipSpeed(float speed)
    {
        foreach (AnimationState animState in anim)
            animState.speed = speed;
    }
}
