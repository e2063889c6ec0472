using System.Collections.Generic;

/// <summary>
/// Shows a lane's conditions: while a movement speed condition slows the lane (a muddy lane) its
/// sustained effect plays, sent by the caster. Effects the scene's pools do not carry are left out.
/// </summary>
public class LaneVFXController : VFXController
{
    public LaneController laneController { get; private set; }

    private List<VFXStatCondition> vfxConditions = new List<VFXStatCondition>();

    public void Init(LaneController laneController)
    {
        this.laneController = laneController;
        vfxConditions.Clear();
        if (HasPool(typeof(SpellFXMuddyLaneController)))
            vfxConditions.Add(new VFXStatCondition(typeof(SpellFXMuddyLaneController), DestructibleStatType.MovementSpeed));
    }

    public void ManualUpdate()
    {
        for (int i = 0; i < vfxConditions.Count; i++)
        {
            VFXStatCondition vfxCondition = vfxConditions[i];
            DestructibleStatCondition condition = laneController.conditionController.GetStatCondition(vfxCondition.statType);
            bool slows = condition != null && (condition.disable || (condition.blendMode == StatBlendMode.Multiply ? condition.amount < 1f : condition.amount < 0f));
            if (slows && !vfxCondition.isActive)
                vfxCondition.Activate(this, false, condition.sender);
            else if (!slows && vfxCondition.isActive)
                vfxCondition.Deactivate(this, false);
        }
    }

    static bool HasPool(System.Type poolableType)
    {
        foreach (GameObjectPoolController pool in PoolManager.instance.GetComponentsInChildren<GameObjectPoolController>())
        {
            if (pool.IsPoolable(poolableType))
                return true;
        }
        return false;
    }
}
