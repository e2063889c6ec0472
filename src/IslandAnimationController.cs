/*
 * Drives the island's visual reactions. It plays impact and titan-power animations on the island
 * animators, lights per-lane glow effects when a unit is about to spawn, switches on damage-state
 * visuals, and runs the wind and game-over explosion sequences. IslandController calls it from
 * health-change events and game start. The glow animators, lane impact groups and damage states
 * are all indexed by lane or stage number, so callers must pass indices within those arrays.
 */
using UnityEngine;
using System.Collections;

public class IslandAnimationController : MonoBehaviour
{
    [SerializeField]
    private Animator[] islandAnims;
    [SerializeField]
    private Animator windAnim;
    [SerializeField]
    private Animator[] GlowFXRenderers;
    private Material dirtyMat;
    [SerializeField]
    private LaneImpactFXController[] laneImpactGroups;
    [SerializeField]
    private GenericEnvironmentVisual[] damageStates;
    /// <summary>
    /// Hash of the glow state; while an animator is in any other state, MonitorGlowAlphaValues
    /// disables it.
    /// </summary>
    private int glowActiveNameHash;
    /// <summary>
    /// Trigger hashes are computed once so TriggerAnimation avoids string lookups on every impact.
    /// </summary>
    private int topInt = Animator.StringToHash("Impact_top");
    private int middleInt = Animator.StringToHash("Impact_middle");
    private int bottomInt = Animator.StringToHash("Impact_bottom");
    private int allInt = Animator.StringToHash("Impact_all");

    void Awake()
    {
        glowActiveNameHash = Animator.StringToHash("VillageGlowAnimation");
    }

    void Start()
    {
        // If no animators are assigned in the inspector, it falls back to the single Animator on
        // the model that IslandModelController holds.
        if (this.islandAnims.Length < 1)
        {
            this.islandAnims = new Animator[1];
            this.islandAnims[0] = this.GetComponent<IslandModelController>().model.GetComponent<Animator>();
        }

        for (int i = 0; i < this.GlowFXRenderers.Length; i++)
        {
            // The glow animator's state behaviour gets its own renderer, so the animation itself
            // can show or hide the mesh.
            GlowFXRenderers[i].GetBehaviour<AnimBHToggleRenderer>().rendererToToggle = this.GlowFXRenderers[i].GetComponent<Renderer>();
            // Both the renderer and the animator start off; ShowSpawnEffect enables the animator
            // again on demand.
            this.GlowFXRenderers[i].GetComponent<Renderer>().enabled = false;
            this.GlowFXRenderers[i].enabled = false;
        }
    }

    public void TriggerTitanPowerAnimation()
    {
        for (int i = 0; i < this.islandAnims.Length; i++)
        {
            this.islandAnims[i].Play("titanpower", 0, 0.0f);
        }
    }


    public void InitializeCrackVisuals(int[] indices)
    {
        IslandCracksVisual crackVisual = (IslandCracksVisual)this.damageStates[1];
        crackVisual.Init(indices);
    }

    /// <summary>
    /// laneID indexes GlowFXRenderers directly, so the glow animators must be ordered by lane.
    /// </summary>
    public void ShowSpawnEffect(int laneID)
    {
        ToggleGlowFX(laneID, true);


        // The animator is enabled first because a disabled animator would not act on the trigger.
        this.GlowFXRenderers[laneID].SetTrigger("Glow");
    }

    void ToggleGlowFX(int laneID, bool toggle)
    {
        this.GlowFXRenderers[laneID].enabled = toggle;
    }

    void MonitorGlowAlphaValues()
    {
        for (int i = 0; i < this.GlowFXRenderers.Length; i++)
        {
            if (this.GlowFXRenderers[i].GetCurrentAnimatorStateInfo(0).shortNameHash != glowActiveNameHash)
            {
                ToggleGlowFX(i, false);
            }
        }
    }



    /// <summary>
    /// This does nothing when no damage states are assigned. Otherwise index must be a valid stage
    /// index, and index 1 must be the crack visual that InitializeCrackVisuals casts.
    /// </summary>
    public void TriggerDamageState(int index)
    {
        if (this.damageStates.Length < 1)
        {
            return;
        }

        this.damageStates[index].Activate();
    }

    public void ShowGameOverExplosions()
    {
        StartCoroutine(CoGameOverExplosions());
    }

    IEnumerator CoGameOverExplosions()
    {
        // Waits one frame before starting the explosion sequence.
        yield return null;

        StartCoroutine(Explosions());
    }

    IEnumerator Explosions()
    {
        InGameCameraController.instance.Shake(0.3f, 0.5f, 0);
        // The lane groups are shuffled in place, so the explosions fire in a random lane order,
        // each 0.1 to 0.15 seconds after the previous one.
        FFTools.ShuffleArray<LaneImpactFXController>(this.laneImpactGroups);
        for (int i = 0; i < this.laneImpactGroups.Length; i++)
        {
            yield return new WaitForSeconds(Random.Range(0.1f, 0.15f));
            // A null requester is passed because these explosions are not caused by any unit.
            this.laneImpactGroups[i].Activate(null);
        }
    }

    IEnumerator CheckRenderers()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);

            for (int i = 0; i < this.GlowFXRenderers.Length; i++)
            {


            }
        }
    }

    public void TriggerLaneImpactEffect(LaneController lane, UnitController requester)
    {
        // lane.laneID indexes laneImpactGroups, so groups must be ordered by lane.
        this.laneImpactGroups[lane.laneID].Activate(requester);
    }

    public void TriggerImpactWindEffect(float delay)
    {
        StartCoroutine(WaitAndPlayWindAnim(delay));
    }

    IEnumerator WaitAndPlayWindAnim(float delay)
    {
        // The wait matches the island's slide-in delay. The wind object is deactivated after 3
        // seconds, so later calls cannot replay it.
        yield return new WaitForSeconds(delay);
        this.windAnim.Play(SpellManager.instance.hashimpact);
        yield return new WaitForSeconds(3f);
        this.windAnim.gameObject.SetActive(false);
    }

    private void TriggerAnimation(int id)
    {
        for (int i = 0; i < this.islandAnims.Length; i++)
        {
            this.islandAnims[i].SetTrigger(id);
        }
    }

    public void TriggerImpactAnimation(int id)
    {
        // 0, 1 and 2 map to the top, middle and bottom lanes, and -1 plays the impact on all
        // lanes; any other value does nothing.
        switch (id)
        {
            case 0:
                this.TriggerAnimation(this.topInt);
                break;
            case 1:
                this.TriggerAnimation(this.middleInt);
                break;
            case 2:
                this.TriggerAnimation(this.bottomInt);
                break;
            case -1://ALL
                this.TriggerAnimation(this.allInt);
                break;
        }
    }
}
