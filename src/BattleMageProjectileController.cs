using UnityEngine;

/// <summary>
/// A battle mage's bolt: it flies from the mage to the entrance of the other village and lands at
/// the impact time, when the master takes its damage off that village's health.
/// </summary>
public class BattleMageProjectileController : Poolable
{
    private UnitController sender;
    private PlayerController target;
    private int laneID;
    private int damage;
    private double startTime;
    private double impactTime;
    private Vector3 from;
    private Vector3 to;

    private double now { get { return NetworkSingleTon<TimeManager>.instance.networkTime; } }

    public void Init(UnitController sender, int damage, double impactTime)
    {
        this.sender = sender;
        target = sender.player.opponent;
        laneID = sender.laneID;
        this.damage = damage;
        this.impactTime = impactTime;
        startTime = now;
        from = sender.GetTransform().position + Vector3.up;
        to = sender.lane.GetVillageEntrancePosition(!sender.player.isLocalPlayer) + Vector3.up;
        gameObject.transform.position = from;
        if (to != from)
            gameObject.transform.rotation = Quaternion.LookRotation(to - from, Vector3.up);
    }

    void Update()
    {
        if (isInPool)
            return;
        float t = impactTime > startTime ? (float)((now - startTime) / (impactTime - startTime)) : 1f;
        gameObject.transform.position = Vector3.Lerp(from, to, t);
        if (t < 1f)
            return;
        if (PlayerManager.isServer)
            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(target.playerID, -damage, PlayerStatType.Health, laneID, true);
        ReturnToPool();
    }

    public override void ResetPoolable()
    {
        sender = null;
        target = null;
    }
}
