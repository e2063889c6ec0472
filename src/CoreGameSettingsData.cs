using System;
using UnityEngine;

/// <summary>
/// The rules of a match that hold for every titan: mana, cooldowns (seconds), cannons, village
/// damage stages, emotes and the computer opponent's profiles.
/// </summary>
[Serializable]
public class CoreGameSettingsData
{
    [Header("Mana")]
    public int startingMana;
    public float manaRegenTime;
    public int manaPotionEffect;
    public float manaPotionCoolDown;

    [Header("Titan power")]
    public float titanPowerCoolDown;

    [Header("Orbs")]
    public float firstOrbCoolDown;
    public float unitOrbCoolDown;
    public float spellOrbCoolDown;
    /// <summary>
    /// The 1-based range of deck places the ancient unit is put into.
    /// </summary>
    public Vector2 ancientSeed;
    public float unitSpawnTime;

    [Header("Cannons")]
    public float cannonDamage;
    public float cannonAttackSpeed;

    /// <summary>
    /// x, y and z are health percentages, w an absolute health, at which the village shows damage.
    /// </summary>
    [Header("Village")]
    public Vector4 VillageDamageStages;
    public int criticalHp;
    public float hotspotFadeUpDuration;

    [Header("Emotes")]
    public float coolDownBetweenEmotes;
    public int maxAllowedEmotesPerMatch;

    [Header("AI")]
    public AIProfileData[] aiProfiles = new AIProfileData[] { new AIProfileData() };
    public Vector2 hesitationRangeInSecs;
    public float generalEmoteChance;
}
