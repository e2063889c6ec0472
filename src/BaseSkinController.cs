using UnityEngine;

/// <summary>
/// Base of the skin controllers of a player's models (the island's); the skin logic is in the
/// subclasses.
/// </summary>
public class BaseSkinController : MonoBehaviour
{
}
