using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Meta data of the ancient units, by unit ID.
/// </summary>
[Serializable]
public class AncientProperties
{
    public Dictionary<int, AncientProperty> ancientProperties = new Dictionary<int, AncientProperty>();

    /// <summary>
    /// upgrades[n] is the step from level n to n + 1; level 0 is locked, so upgrades[0] unlocks the
    /// ancient. startLevel is the level it starts at. position, rotation and scale place its model
    /// on the ancients screen.
    /// </summary>
    [Serializable]
    public class AncientProperty
    {
        public List<AncientUpgrade> upgrades = new List<AncientUpgrade>();
        public int startLevel;
        public Vector3 position = Vector3.zero;
        public Vector3 rotation = Vector3.zero;
        public Vector3 scale = Vector3.one;
    }

    /// <summary>
    /// An upgrade step: the tokens it needs and what it costs.
    /// </summary>
    [Serializable]
    public class AncientUpgrade
    {
        public int AncientTokens;
        public Dictionary<GameCurrencyConstants, int> Cost = new Dictionary<GameCurrencyConstants, int>();
    }
}
