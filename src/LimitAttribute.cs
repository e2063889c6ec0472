using UnityEngine;

/// <summary>
/// Marks a field's bound for the inspector: with Lower, values below the limit are not accepted.
/// </summary>
public class LimitAttribute : PropertyAttribute
{
    public enum Type
    {
        Lower
    }

    public readonly Type type;
    public readonly float limit;

    public LimitAttribute(Type type, float limit)
    {
        this.type = type;
        this.limit = limit;
    }
}
