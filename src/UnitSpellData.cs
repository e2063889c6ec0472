using System;

/// <summary>
/// A spell cast on a lane that acts on units: whose (playerTarget), on which lanes, and how it
/// travels there. requiresTargets spells can only be cast while such units are present.
/// </summary>
[Serializable]
public class UnitSpellData : SpellData
{
    public PlayerTargetType playerTarget = PlayerTargetType.Enemy;
    public LaneTargetType lanes = LaneTargetType.Targeted;
    public bool requiresTargets;
    public float duration;
    public SpellPropagation propagation = new SpellPropagation();
    public SpellEffect[] effects = new SpellEffect[0];

    public override float GetDuration()
    {
        return duration;
    }

    public bool HasEffect<T>() where T : SpellEffect
    {
        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i] is T)
            {
                return true;
            }
        }
        return false;
    }

    public bool HasStatChangeEffect(DestructibleStatType statType)
    {
        for (int i = 0; i < effects.Length; i++)
        {
            SpellEffectStatChange statChange = effects[i] as SpellEffectStatChange;
            if (statChange != null && statChange.statType == statType)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// speed is how far along the lane a rolled-out spell moves each second.
    /// </summary>
    [Serializable]
    public class SpellPropagation
    {
        public SpellPropagationType type;
        public float speed;
    }
}
