/*
 * Runs a pooled boulder spell that rolls along a lane from the caster's side, applies effects to
 * units it touches, and ends when it meets another boulder or nears the lane's far end. Init
 * places the boulder at lane distance 0 and sets up its model. ManualUpdate advances laneT each
 * frame and returns true once the boulder has finished. OnTriggerEnter queues the units it hits in
 * targetList, and WaitOneFrameAndCheck applies the spell effects to them one frame later. Reaching
 * 90% of the lane deals the summed village damage to the opponent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BoulderController : SpellObjectController
{
    /// <summary>
    /// Found in Awake. Init sets it up with the spell data, and ManualUpdate spins its
    /// boulderTransform.
    /// </summary>
    private BoulderModelController modelController;
    /// <summary>
    /// Holds units that were hit but not yet processed. An entry stays here if it is immune or is
    /// not a valid target, so later checks test it again.
    /// </summary>
    private List<UnitController> targetList = new List<UnitController>();

    // Use this for initialization
    void Awake()
    {
        modelController = GetComponentInChildren<BoulderModelController>();
    }

    public override void Init(PlayerController caster, LaneController lane, UnitSpellData unitSpellData)
    {
        // Cleared before reuse so entries left from an earlier use of this pooled object cannot be
        // hit by the new cast.
        targetList.Clear();

        base.Init(caster, lane, unitSpellData);

        Rigidbody rigidbody = GetComponent<Rigidbody>();
        // Lane distance 0 is the start of the lane. The caster's side is passed in so the start
        // matches that player.
        Vector3 pos = lane.GetLanePosition(0f, caster.isLocalPlayer);
        this.transform.position = pos;
        // Both the transform and the rigidbody are set, so the reused object is at the lane start
        // in both before the next physics step.
        rigidbody.position = pos;


        modelController.Init(unitSpellData, lane);
    }

    public override void OnTriggerEnter(Collider hit)
    {
        DestructibleColliderController DCHit = hit.GetComponent<DestructibleColliderController>();
        BoulderController boulderHit = hit.GetComponent<BoulderController>();

        // Only another boulder, or a destructible collider of type Body, gets past this filter.
        // Any other collider is ignored.
        if (boulderHit == null)
        {
            if (DCHit == null ||
                DCHit.GetColliderType != DestructibleColliderType.Body)
            {
                return;
            }
        }

        if(boulderHit)
        {
            if (TitanAudioManager.GetSpellAudio(unitSpellData.ID) != null)
            {
                // Any playing spell audio is stopped using the termination clip's delay, and then
                // the termination sound plays.
                StopAudio(TitanAudioManager.GetSpellAudio(unitSpellData.ID).termination.delay);
                TitanAudioManager.GetSpellAudio(unitSpellData.ID).termination.Play();
            }

            // Unlike the lane-end path in ManualUpdate, this path removes the spell from the
            // SpellManager list and calls RemoveFromBattleField before returning to the pool.
            Singleton<SpellManager>.instance.RemoveFromSpellList(this);

            SpellFXBoulderExplosion explosionFX = Singleton<PoolManager>.instance.GetPoolable<SpellFXBoulderExplosion>();
            explosionFX.Init(this.transform.position, caster, this.lane);

            RemoveFromBattleField(false);
            ReturnToPool();
        }
        else
        {
            // This is a direct cast, so an owner that is not a UnitController throws
            // InvalidCastException. A null owner returns without queuing anything.
            UnitController unitHit = (UnitController)DCHit.owner;
            if(unitHit == null)
            {
                return;
            }

            targetList.Add(unitHit);
            // Each hit starts its own coroutine, but each coroutine walks the whole list. Hits
            // gathered in the same frame are therefore handled by whichever coroutine runs first.
            StartCoroutine(WaitOneFrameAndCheck());
        }
    }

    private IEnumerator WaitOneFrameAndCheck()
    {
        yield return null;

        // The loop runs backwards so that RemoveAt(i) does not shift entries that have not been
        // visited yet.
        for (int i = targetList.Count-1; i >= 0; i--)
        {
            UnitController unitController = targetList[i];

            if (!ReferenceEquals(unitController.conditions.GetCondition<ImmuneToBoulderCondition>(), null))
            {
                continue;
            }

            if (CoreGameTools.IsTargetPlayer(caster.playerID, unitController.playerID, unitSpellData.playerTarget))
            {
                for (int j = 0; j < unitSpellData.effects.Length; j++)
                {
                    // This is checked inside the effect loop, so a shielded unit gets none of the
                    // effects but is still removed from the list below.
                    if(!ReferenceEquals(unitController.conditions.GetCondition(typeof(DestructibleSpellShieldCondition)), null))
                    {
                        continue;
                    }
                    
                    // Client-side effects run only where the caster is local, is AI, or dev mode
                    // is on. AffectUnit runs in every case.
                    if (caster.isLocalPlayer || caster.isAI || Globals.devMode)
                    {
                        unitSpellData.effects[j].AffectUnitClient(this.unitSpellData, this.caster, unitController);
                    }
                    unitSpellData.effects[j].AffectUnit(this.unitSpellData, this.caster, unitController);
                }
                targetList.RemoveAt(i);
            }
        }
    }

    public override bool ManualUpdate()
    {
        Singleton<InGameCameraController>.instance.ManualShake(0.05f);

        // For example, a speed of 10 with a deltaTime of 0.02 moves 0.2. A lane MovementSpeed
        // condition with an amount of 0.5 cuts that to 0.1.
        float distanceToMove = (this.unitSpellData.propagation.speed * Time.deltaTime);

        DestructibleStatCondition statCondition = this.lane.conditionController.GetStatCondition(DestructibleStatType.MovementSpeed);
        if (!ReferenceEquals(statCondition, null))
        {
            distanceToMove *= statCondition.amount;
        }

        laneT += distanceToMove;

        this.GetComponent<Rigidbody>().MovePosition(this.lane.GetLanePosition(this.laneT, caster.isLocalPlayer));

        // The spin is proportional to distance, at 27 degrees per unit. A move of 0.2 turns the
        // model 5.4 degrees. The direction flips between a local and a remote caster.
        modelController.boulderTransform.transform.Rotate((((caster.isLocalPlayer) ? Vector3.right : Vector3.left) * distanceToMove) * 27);

        // The boulder finishes at 90% of the lane. For example, a maxDistance of 100 ends once
        // laneT reaches 90.
        if (this.laneT >= this.lane.maxDistance * 0.9f)
        {
            if (TitanAudioManager.GetSpellAudio(unitSpellData.ID) != null)
            {
                StopAudio(TitanAudioManager.GetSpellAudio(unitSpellData.ID).termination.delay);
            }

            if (TitanAudioManager.GetSpellAudio(unitSpellData.ID) != null)
            {
                TitanAudioManager.GetSpellAudio(unitSpellData.ID).termination.Play();
            }

            // Undoes the per-frame camera shake started at the top of ManualUpdate.
            Singleton<InGameCameraController>.instance.ResetShakePosition();

            if (caster.isLocalPlayer || caster.isAI || Globals.devMode)
            {
                // Sums every SpellEffectVillageDamage entry. Entries of 3 and 2 give 5, which is
                // sent as -5 Health to the opponent in this lane.
                int villageDamage = 0;
                for (int j = 0; j < unitSpellData.effects.Length; j++)
                {
                    if (unitSpellData.effects[j] is SpellEffectVillageDamage)
                    {
                        villageDamage += ((SpellEffectVillageDamage)unitSpellData.effects[j]).villageDamage;
                    }
                }

                if (villageDamage > 0)
                {
                    NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(caster.opponent.playerID, -villageDamage, PlayerStatType.Health, lane.laneID, true);
                }
            }

            SpellFXBoulderExplosion explosionFX = Singleton<PoolManager>.instance.GetPoolable<SpellFXBoulderExplosion>();
            explosionFX.Init(this.transform.position, caster, this.lane);

            // This end path does not call RemoveFromSpellList. It signals that the spell is done
            // by returning true.
            ReturnToPool();

            return true;
        }
        return false;
    }
}
