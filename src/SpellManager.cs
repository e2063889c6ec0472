/*
 * Two lists are shared across calls: spellControllers holds the boulders RollOutSpell puts down,
 * and lasers holds the master's beam sweeps. Update steps both every frame, SpellAborted prunes
 * them by caster and spell, and the end of the game clears the boulders. CoCast runs only on the
 * master and waits on the shared network clock. It then passes its decision to
 * SpellNetworkController with the caster and spell IDs that the public AffectLanes, RollOutSpell,
 * LaneLaserSpell and AffectDestructibles take. Client-side effects run only where IsCastOwner
 * holds, so an effect such as village damage counts once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Casts the spells the players queue (every peer hears QueueSpell; the master decides). After the
/// spell's initial delay the master acts as the data says: a cannon spell changes the lane's
/// cannon; a unit spell finds the units it aims at (and is aborted when it needs some and finds
/// none), then puts its conditions on the lanes and acts on those units, rolls a boulder down the
/// lanes, or sweeps them with a beam that acts on each unit as it passes. Spell objects (boulders)
/// are stepped here each frame, and taken off the lanes at the end of the game.
/// </summary>
public class SpellManager : Singleton<SpellManager>
{
    public readonly int hashimpact = Animator.StringToHash("impact");

    /// <summary>
    /// A cast was stopped: player ID and spell ID.
    /// </summary>
    public event Action<int, int> spellAborted;

    /// <summary>
    /// Entries can be destroyed or already back in their pool, so each reader checks both before
    /// using one.
    /// </summary>
    private List<SpellObjectController> spellControllers = new List<SpellObjectController>();
    /// <summary>
    /// Only the master adds to this list. An entry stays until its reach covers the lane, its lane
    /// is destroyed, or its spell is aborted.
    /// </summary>
    private List<LaneLaser> lasers = new List<LaneLaser>();

    private class LaneLaser
    {
        public PlayerController caster;
        public UnitSpellData spellData;
        public LaneController lane;
        /// <summary>
        /// Distance swept from the caster's side. It starts at 0 and uses the same units as laneT
        /// and maxDistance.
        /// </summary>
        public float reach;
        /// <summary>
        /// Units already affected by this sweep. A unit is tested every frame, so this list limits
        /// it to one hit per sweep.
        /// </summary>
        public List<UnitController> hit = new List<UnitController>();
    }

    /// <summary>
    /// Cast times and delays are compared on this clock, which all peers share, so the initial
    /// delay ends at the same moment everywhere.
    /// </summary>
    private double now { get { return NetworkSingleTon<TimeManager>.instance.networkTime; } }

    void OnEnable()
    {
        // OnGameEnded removes this handler when it runs, so each enable gets one end-of-game
        // cleanup.
        Singleton<TitanConnector>.instance.OnGameEnded += OnGameEnded;
    }

    /// <summary>
    /// The spell objects still on the lanes at the end of the game go in a puff of smoke, as the
    /// units go with it.
    /// </summary>
    void OnGameEnded()
    {
        Singleton<TitanConnector>.instance.OnGameEnded -= OnGameEnded;
        for (int i = spellControllers.Count - 1; i >= 0; i--)
        {
            // The Unity null test skips destroyed objects, and pooled ones are already off the
            // field.
            if (spellControllers[i] && !spellControllers[i].isInPool)
                spellControllers[i].RemoveFromBattleField(true);
        }
        spellControllers.Clear();
    }

    /// <summary>
    /// Returns a new list each call, so callers can keep or change it without touching the tracked
    /// set.
    /// </summary>
    public List<SpellObjectController> GetSpellControllers(int lane)
    {
        List<SpellObjectController> result = new List<SpellObjectController>();
        for (int i = 0; i < spellControllers.Count; i++)
        {
            if (spellControllers[i] && !spellControllers[i].isInPool && spellControllers[i].laneID == lane)
                result.Add(spellControllers[i]);
        }
        return result;
    }

    public void RemoveFromSpellList(SpellObjectController spellController)
    {
        spellControllers.Remove(spellController);
    }

    public void ActivateSpell(PlayerController caster, int spellID, int lane, double castTime)
    {
        // On other peers nothing starts here, which keeps the master as the only one deciding
        // targets and aborts.
        if (PlayerManager.isServer)
            StartCoroutine(CoCast(caster, InterfaceStaticData.GetSpellData(spellID), lane, castTime));
    }

    IEnumerator CoCast(PlayerController caster, SpellData spellData, int laneID, double castTime)
    {
        // Example: castTime 10.0 and initialDelay 1.5 keep the coroutine waiting until the first
        // frame where the network time is 11.5 or later.
        while (now < castTime + spellData.initialDelay)
            yield return null;

        SpellNetworkController network = NetworkSingleTon<SpellNetworkController>.instance;
        byte casterID = (byte)caster.playerID;
        // Any spell that is not a unit spell is handled as a cannon spell: its cannon effect
        // applies first, then its lane effects.
        UnitSpellData unitSpell = spellData as UnitSpellData;
        if (unitSpell == null)
        {
            ChangeCannon(caster, spellData, laneID);
            network.AffectLanes(casterID, spellData.ID, laneID, castTime);
            yield break;
        }

        List<UnitController> targets = Singleton<UnitManager>.instance.GetUnits(caster.playerID, unitSpell.playerTarget, laneID, true, false, unitSpell.lanes);
        // A spell that needs targets and finds none is aborted before any effect or propagation
        // starts.
        if (unitSpell.requiresTargets && targets.Count == 0)
        {
            network.AbortSpellCast(casterID, spellData.ID);
            yield break;
        }
        switch (unitSpell.propagation.type)
        {
            case SpellPropagationType.RollOut:
                network.RollOutSpell(casterID, spellData.ID, laneID, castTime);
                break;
            case SpellPropagationType.LaneLaser:
                network.LaneLaserSpell(casterID, spellData.ID, laneID, castTime);
                break;
            default:
                network.AffectLanes(casterID, spellData.ID, laneID, castTime);
                // The lane-condition case sends the lane effects, then the unit effects, with the
                // original cast time. The second message is skipped when no targets were found.
                if (targets.Count > 0)
                    network.AffectDestructibles(casterID, spellData.ID, NetworkIDs(targets), castTime);
                break;
        }
    }

    /// <summary>
    /// A cannon effect gives the lane's cannon to the caster (Friendly), to the opponent (Enemy), or
    /// to no one.
    /// </summary>
    void ChangeCannon(PlayerController caster, SpellData spellData, int laneID)
    {
        CannonController cannon = Singleton<CannonManager>.instance.GetCannon((byte)laneID);
        SpellEffect[] effects = GetEffects(spellData);
        // The loop does nothing when the lane has no cannon. When there are several cannon
        // effects, each one applies in turn, so the last one decides the owner.
        for (int i = 0; i < effects.Length && cannon != null; i++)
        {
            SpellEffectCannon cannonEffect = effects[i] as SpellEffectCannon;
            if (cannonEffect == null)
                continue;
            // Friendly gives the cannon to the caster's ID and Enemy to the opponent's ID. Any
            // other owner value neutralizes the cannon.
            if (cannonEffect.owner == PlayerTargetType.Friendly || cannonEffect.owner == PlayerTargetType.Enemy)
                NetworkSingleTon<CannonNetworkController>.instance.SetOwner(cannon.networkID, cannonEffect.owner == PlayerTargetType.Friendly ? caster.playerID : caster.opponent.playerID, true);
            else
                NetworkSingleTon<CannonNetworkController>.instance.NeutralizeCannon(cannon.networkID);
        }
    }

    /// <summary>
    /// The spell's effects on each unit; a unit whose spell shield holds against this caster is
    /// spared.
    /// </summary>
    public void AffectDestructibles(PlayerController caster, int spellID, byte[] targetNetworkIDs, double castTime)
    {
        SpellData spellData = InterfaceStaticData.GetSpellData(spellID);
        SpellEffect[] effects = GetEffects(spellData);
        List<UnitController> units = Singleton<UnitManager>.instance.GetUnits(targetNetworkIDs);
        for (int i = 0; i < units.Count; i++)
        {
            UnitController unit = units[i];
            // Units that are inactive or dying are skipped entirely, with no effect, impact or
            // text.
            if (!unit.isActive || unit.isDying)
                continue;
            DestructibleSpellShieldCondition shield = unit.conditions.GetCondition<DestructibleSpellShieldCondition>();
            // When the shield holds, the unit is spared every effect, the impact and the text
            // feedback.
            if (shield != null && shield.CanBeActivated(caster, spellData, unit.player))
                continue;
            for (int j = 0; j < effects.Length; j++)
            {
                // For each effect, the owner-only client part runs before the part that runs on
                // every peer.
                if (IsCastOwner(caster))
                    effects[j].AffectUnitClient(spellData, caster, unit);
                effects[j].AffectUnit(spellData, caster, unit);
            }
            IImpactVFXController impact = ImpactEffect(spellData.visualEffect);
            // The cast time is narrowed to float for the impact effect's start.
            if (impact != null)
                impact.Init(unit, caster, unit.lane, (float)castTime);
            if (spellData.showTextFeedback && unit.uiUnitController != null)
                unit.uiUnitController.ShowTextFeedback(spellData.localizedName, caster.isLocalPlayer);
        }
    }

    /// <summary>
    /// The impact effect of a spell on each unit it affects, by the spell's visual effect, from its pool.
    /// </summary>
    static IImpactVFXController ImpactEffect(SpellVisualEffectType visualEffect)
    {
        // None, and any value with no case here, gives no impact effect.
        switch (visualEffect)
        {
            case SpellVisualEffectType.Hex: return PoolManager.instance.GetPoolable<SpellFXHexController>();
            case SpellVisualEffectType.FreezeImpact: return PoolManager.instance.GetPoolable<SpellFXFreezeImpactController>();
            case SpellVisualEffectType.Heal: return PoolManager.instance.GetPoolable<SpellHealFXController>();
            case SpellVisualEffectType.GeniePower: return PoolManager.instance.GetPoolable<SpellFXGeniePowerController>();
            default: return null;
        }
    }

    public void AffectLanes(PlayerController caster, int spellID, int laneID, double castTime)
    {
        SpellData spellData = InterfaceStaticData.GetSpellData(spellID);
        SpellEffect[] effects = GetEffects(spellData);
        foreach (LaneController lane in GetLanes(spellData, laneID))
        {
            for (int j = 0; j < effects.Length; j++)
            {
                // For lanes the order is the reverse of units: the part for every peer runs first,
                // then the owner-only client part.
                effects[j].AffectLane(spellData, caster, lane);
                if (IsCastOwner(caster))
                    effects[j].AffectLaneClient(spellData, caster, lane);
            }
        }
    }

    public void RollOutSpell(PlayerController caster, int spellID, int laneID, double castTime)
    {
        UnitSpellData spellData = (UnitSpellData)InterfaceStaticData.GetSpellData(spellID);
        foreach (LaneController lane in GetLanes(spellData, laneID))
        {
            // Each lane gets its own boulder from the pool.
            BoulderController boulder = PoolManager.instance.GetPoolable<BoulderController>();
            boulder.Init(caster, lane, spellData);
            // Tracking the boulder lets Update step it each frame and lets SpellAborted remove it.
            spellControllers.Add(boulder);
        }
    }

    /// <summary>
    /// The master sweeps each lane from the caster's side at the spell's speed (at once without
    /// one).
    /// </summary>
    public void LaneLaserSpell(PlayerController caster, int spellID, int laneID, double castTime)
    {
        // Beams are swept only on the master. Other peers learn of each hit through
        // AffectDestructibles messages.
        if (!PlayerManager.isServer)
            return;
        UnitSpellData spellData = (UnitSpellData)InterfaceStaticData.GetSpellData(spellID);
        foreach (LaneController lane in GetLanes(spellData, laneID))
            lasers.Add(new LaneLaser { caster = caster, spellData = spellData, lane = lane });
    }

    public void SpellAborted(byte playerID, int spellID)
    {
        // The loop walks backwards so RemoveAt does not shift entries still to be visited. Every
        // live boulder of this caster and spell goes, not only the first one.
        for (int i = spellControllers.Count - 1; i >= 0; i--)
        {
            SpellObjectController spell = spellControllers[i];
            if (spell && !spell.isInPool && spell.caster.playerID == playerID && spell.unitSpellData.ID == spellID)
            {
                spellControllers.RemoveAt(i);
                spell.RemoveFromBattleField(false);
            }
        }
        // Beams are matched the same way, by caster ID and spell ID.
        lasers.RemoveAll(l => l.caster.playerID == playerID && l.spellData.ID == spellID);
        if (spellAborted != null)
            spellAborted(playerID, spellID);
    }

    void Update()
    {
        for (int i = spellControllers.Count - 1; i >= 0; i--)
        {
            // This guard skips an index past the end when the list shrank by more than one during
            // the previous step.
            if (i >= spellControllers.Count)
                continue;
            SpellObjectController spell = spellControllers[i];
            // A boulder leaves the list when it is destroyed, pooled, or when ManualUpdate returns
            // true.
            if (!spell || spell.isInPool || spell.ManualUpdate())
                spellControllers.Remove(spell);
        }

        for (int i = lasers.Count - 1; i >= 0; i--)
        {
            LaneLaser laser = lasers[i];
            if (!laser.lane)
            {
                lasers.RemoveAt(i);
                continue;
            }
            float speed = laser.spellData.propagation.speed;
            // Example: at speed 4 and a frame of 0.5 s, reach grows by 2. With a speed of 0 or
            // less, reach jumps straight to the full lane.
            laser.reach = speed > 0f ? laser.reach + speed * Time.deltaTime : laser.lane.maxDistance;
            List<UnitController> passed = new List<UnitController>();
            foreach (UnitController unit in Singleton<UnitManager>.instance.GetUnits(laser.caster.playerID, laser.spellData.playerTarget, laser.lane.laneID, true, false, LaneTargetType.Targeted))
            {
                // The caster's own units are measured from their laneT, and the opponent's from
                // the far end. Example: with maxDistance 20, an enemy at laneT 15 is at distance
                // 5.
                float distance = unit.playerID == laser.caster.playerID ? unit.laneT : laser.lane.maxDistance - unit.laneT;
                if (distance <= laser.reach && !laser.hit.Contains(unit))
                {
                    laser.hit.Add(unit);
                    passed.Add(unit);
                }
            }
            if (passed.Count > 0)
                NetworkSingleTon<SpellNetworkController>.instance.AffectDestructibles((byte)laser.caster.playerID, laser.spellData.ID, NetworkIDs(passed), now);
            if (laser.reach >= laser.lane.maxDistance)
                lasers.Remove(laser);
        }
    }

    static bool IsCastOwner(PlayerController caster)
    {
        // The local player's machine, the AI's, or any machine in dev mode counts as the cast
        // owner.
        return caster.isLocalPlayer || caster.isAI || Globals.devMode;
    }

    static SpellEffect[] GetEffects(SpellData spellData)
    {
        if (spellData is UnitSpellData)
            return ((UnitSpellData)spellData).effects;
        if (spellData is CannonSpellData)
            return ((CannonSpellData)spellData).effects;
        // Any other spell type has no effects, so the loops over its effects do nothing.
        return new SpellEffect[0];
    }

    static List<LaneController> GetLanes(SpellData spellData, int laneID)
    {
        UnitSpellData unitSpell = spellData as UnitSpellData;
        // A spell that is not a unit spell affects only the targeted lane.
        return LaneManager.instance.GetLanes(laneID, unitSpell != null ? unitSpell.lanes : LaneTargetType.Targeted);
    }

    static byte[] NetworkIDs(List<UnitController> units)
    {
        byte[] ids = new byte[units.Count];
        for (int i = 0; i < units.Count; i++)
            ids[i] = units[i].networkID;
        return ids;
    }
}
