using UnityEngine;

/// <summary>
/// The burst at one lane's end of an island: the island plays it when that lane's village is hit
/// and, in a shuffled order, for every lane in the game-over explosions.
/// </summary>
public class LaneImpactFXController : MonoBehaviour
{
    [SerializeField]
    private Animator[] anims;
    [SerializeField]
    private ParticleSystem[] particles;

    /// <summary>
    /// The requester (the unit that hit, or null for the game-over explosions) does not change the
    /// burst.
    /// </summary>
    public void Activate(UnitController requester)
    {
        for (int i = 0; i < anims.Length; i++)
        {
            anims[i].enabled = true;
            anims[i].Play(SpellManager.instance.hashimpact, 0, 0f);
        }
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Play();
        }
    }
}
