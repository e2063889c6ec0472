/*
 * Base data for a spell orb, plus the effects a spell can apply. SpellData exposes its plain
 * fields through the orb, editor and localization interfaces as read-only properties marked
 * JsonIgnore, so only the fields are serialized; orbHP is always 0. SpellEffect declares hooks for
 * units and for lanes, each with a Client variant. SpellEffectCannon leaves all four hooks empty.
 * SpellEffectCannonCapture acts only in AffectLane, where it adds a capture-speed condition to the
 * lane.
 */
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public abstract class SpellData : ITitanEditorDataObject, ILocalizedDataObject, IOrbData
{
    [JsonIgnore]
    public OrbType orbType
    {
        get
        {
            return OrbType.Spell;
        }
    }

    [JsonIgnore]
    public int orbID
    {
        get
        {
            return ID;
        }
    }

    [JsonIgnore]
    public int orbCost
    {
        get
        {
            return cost;
        }
    }

    [JsonIgnore]
    public int orbRarity
    {
        get
        {
            return rarity;
        }
    }

    [JsonIgnore]
    public int orbHP
    {
        get
        {
            return 0;
        }
    }

    [JsonIgnore]
    public string orbReferenceName
    {
        get
        {
            return referenceName;
        }
    }

    [JsonIgnore]
    public bool orbIsAncient
    {
        get
        {
            return ancient;
        }
    }

    [JsonIgnore]
    public AIOrbData aiOrbData
    {
        get
        {
            return aiSpellData;
        }
    }

    [JsonIgnore]
    public int titanEditorDataID
    {
        get
        {
            return ID;
        }
    }

    [JsonIgnore]
    public string titanEditorDataName
    {
        get
        {
            // The editor label joins the ID and the reference name, so ID 12 with "Fireball" gives
            // "12 - Fireball".
            return ID + " - " + orbReferenceName;
        }
    }

    [JsonIgnore]
    public string localizedName
    {
        get
        {
            return Strings.Get(LocalizedNameId);
        }
    }

    [JsonIgnore]
    public string localizedDescription
    {
        get
        {
            return Strings.Get(LocalizedDescriptionId);
        }
    }

    [Header("General")]
    public int ID;
    public int cost;
    public int rarity;
    public bool ancient;
    public float initialDelay;
    public bool showTextFeedback;

    [Header("Visuals")]
    public SpellVisualEffectType visualEffect;

    [Header("Localization")]
    public string LocalizedNameId;
    public string LocalizedDescriptionId;

    [Header("AI")]
    public AIOrbData aiSpellData = new AIOrbData();
    public string referenceName = "New Spell";

    /// <summary>
    /// Each concrete spell type supplies its own duration.
    /// </summary>
    public abstract float GetDuration();

    public void InitStrings()
    {
        // Keys are generated only when empty, so ID 12 gets SPELL_12_NAME and
        // SPELL_12_DESCRIPTION. Any IDs already set are kept.
        LocalizedNameId = string.IsNullOrEmpty(LocalizedNameId) ? "SPELL_" + ID + "_NAME" : LocalizedNameId;
        LocalizedDescriptionId = string.IsNullOrEmpty(LocalizedDescriptionId) ? "SPELL_" + ID + "_DESCRIPTION" : LocalizedDescriptionId;
    }
}

public abstract class SpellEffect
{
    public abstract void AffectUnit(SpellData spellData, PlayerController caster, UnitController target);
    /// <summary>
    /// In BoulderController the Client variant runs only when the caster is local, is AI, or dev
    /// mode is on, and always before AffectUnit.
    /// </summary>
    public abstract void AffectUnitClient(SpellData spellData, PlayerController caster, UnitController target);

    public abstract void AffectLane(SpellData spellData, PlayerController caster, LaneController lane);
    public abstract void AffectLaneClient(SpellData spellData, PlayerController caster, LaneController lane);
}

public class SpellEffectCannon : SpellEffect
{
    public PlayerTargetType owner;

    public override void AffectUnit(SpellData spellData, PlayerController caster, UnitController target)
    {

    }

    public override void AffectUnitClient(SpellData spellData, PlayerController caster, UnitController target)
    {

    }

    public override void AffectLane(SpellData spellData, PlayerController caster, LaneController lane)
    {

    }

    public override void AffectLaneClient(SpellData spellData, PlayerController caster, LaneController lane)
    {

    }
}

public class SpellEffectCannonCapture : SpellEffect
{
    public float duration;
    public float captureSpeed;
    public StatBlendMode blendMode;

    public override void AffectUnit(SpellData spellData, PlayerController caster, UnitController target)
    {
    }

    public override void AffectUnitClient(SpellData spellData, PlayerController caster, UnitController target)
    {

    }

    public override void AffectLane(SpellData spellData, PlayerController caster, LaneController lane)
    {
        // spellData is cast to UnitSpellData, which throws InvalidCastException for any other
        // SpellData type. The condition uses that data's playerTarget together with this effect's
        // speed, duration and blend mode.
        lane.conditionController.AddCondition(new DestructibleCaptureSpeedCondition(spellData, captureSpeed, duration, blendMode, ((UnitSpellData)spellData).playerTarget, caster));
    }

    public override void AffectLaneClient(SpellData spellData, PlayerController caster, LaneController lane)
    {

    }
}
