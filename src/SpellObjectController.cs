/*
 * Base for pooled spell objects that sit on a lane. Init records the caster, lane and spell data,
 * resets laneT to zero and starts the spell's sustain sound if one exists. The sound is stopped
 * when the object is disabled or the game ends. RemoveFromBattleField can spawn a smoke puff
 * before returning the object to the pool, and subclasses supply the per-frame update and
 * collision handling.
 */
using UnityEngine;

public abstract class SpellObjectController : Poolable
	{
    /// <summary>
    /// Set in OnApplicationQuit so that OnDisable skips audio and event cleanup during shutdown.
    /// </summary>
    private bool isApplicationQuitting;
    public float laneT;
	
	public PlayerController caster { get; private set; }
	public LaneController lane;
	/// <summary>
	/// Reads through lane, so it throws if read before Init has assigned a lane.
	/// </summary>
	public int laneID { get { return lane.laneID; } }
	public UnitSpellData unitSpellData;

	public virtual void Init(PlayerController caster, LaneController lane, UnitSpellData unitSpellData)
	{
		this.caster = caster;
		this.lane = lane;
        this.unitSpellData = unitSpellData;
        laneT = 0;

		if (TitanAudioManager.GetSpellAudio(unitSpellData.ID) != null) 
		{
			TitanAudioManager.GetSpellAudio(unitSpellData.ID).sustain.Play();
		}

	}

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable pairs up for each activation from the
        // pool.
        InGameEvents.OnGameOver += HandleGameOver;
    }

    void OnDisable()
    {
        if (!isApplicationQuitting) {
            StopAudio(0);
            InGameEvents.OnGameOver -= HandleGameOver;
        }
	}

    void OnApplicationQuit()
    {
        isApplicationQuitting = true;
    }

    public virtual void HandleGameOver(GameResults res)
    {
        StopAudio(0);
    }

    public void StopAudio(float delay)
    {
        // The null check covers an object disabled before Init ever set unitSpellData.
        if (unitSpellData != null && TitanAudioManager.GetSpellAudio(unitSpellData.ID) != null)
        {
            TitanAudioManager.GetSpellAudio(unitSpellData.ID).sustain.Stop(0, delay);
        }
	}

	public virtual void RemoveFromBattleField(bool withPoof)
	{
		if (withPoof)
		{
			SmokePuffFXController fx = PoolManager.instance.GetPoolable<SmokePuffFXController>();
			fx.Init(transform.position, null, lane, 0);
		}
		ReturnToPool();
	}

	public override void ResetPoolable()
	{
	}

    public abstract bool ManualUpdate();
    public abstract void OnTriggerEnter(Collider hit);
}
