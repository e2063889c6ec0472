using UnityEngine;

/// <summary>
/// The explosion where the local island lands at the start of a match (SceneryController shows
/// it once the island's fly-in ends).
/// </summary>
public class IslandImpactFX : MonoBehaviour
{
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private ParticleSystem[] particles;

    public void ShowImpact()
    {
        anim.enabled = true;
        anim.Play(SpellManager.instance.hashimpact, 0, 0f);
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Play();
        }
    }
}
