using System;

/// <summary>
/// Settings of one celebration; GameData keeps them by name.
/// </summary>
[Serializable]
public class CelebrationProperty
{
}
