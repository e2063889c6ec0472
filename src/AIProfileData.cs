using UnityEngine;

/// <summary>
/// Each Vector2 holds the value at difficulty 0 in x and at difficulty 1 in y.
/// </summary>
public class AIProfileData {

    // The speed at which the AI generates mana
    public Vector2 manaTickerMultiplier = new Vector2(1.05f, 0.95f);

    // Minimum time taken for the AI to react to in-game events
    public Vector2 minReactionTime = new Vector2(0.3f, 0.1f);

    // Maximum time taken for the AI to react to in-game events
    public Vector2 maxReactionTime = new Vector2(0.5f, 0.25f);

    // Minimum time taken between orb inputs/triggers
    public Vector2 orbActivationMinDelay = new Vector2(7f, 0f);

    // Maximum time taken between orb inputs/triggers
    public Vector2 orbActivationMaxDelay = new Vector2(10f, 0f);

    // Minimum time taken to activate special orbs
    public Vector2 specialOrbActivationMinDelay = new Vector2(40f, 20f);

    // Maximum time taken to activate special orbs
    public Vector2 specialOrbActivationMaxDelay = new Vector2(80f, 50f);

    // Evaluate the chance to run an orb if the player has ancients present
    public Vector2 ifPlayerAncientChance = new Vector2(0.25f, 1f);

    // Evaluate the chance to run an orb if the player has no ancients present
    public Vector2 noPlayerAncientChance = new Vector2(0f, 0.75f);

    // Percentage of the AI to "make mistakes" in battle
    public Vector2 mistakeRatio = new Vector2(0.4f, 0f);

    // The range of available character skins for the profile
    public Vector2 allowedSkinIndices = new Vector2(0f, 2f);

    // The range of available character abilities with the amount of value the AI can possesses over the opponent (in ability level)
    // (Ability upgrades ONLY)
    public int maxHpDifference = 2;
    public int maxManaDifference = 2;
    public int numManaChargeDifference = 1;
    public int numTitanPowerDifference = 1;
    public int skillTreeDifference = 1;

    // Avoids evaluating orbs when units are respawning
    public float ignoreLaneTBelow = 2f;

    /// <summary>
    /// Mathf.Lerp clamps t, so difficulty outside 0 to 1 uses the nearest end value.
    /// </summary>
    public static float Lerp(Vector2 v, float t) {
        return Mathf.Lerp(v.x, v.y, t);
    }
}
