using UnityEngine;

/// <summary>
/// Shows a renderer while its animator is in the state this behaviour sits on (the island's lane
/// glow); IslandAnimationController gives it the renderer.
/// </summary>
public class AnimBHToggleRenderer : StateMachineBehaviour
{
    public Renderer rendererToToggle;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (rendererToToggle)
            rendererToToggle.enabled = true;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (rendererToToggle)
            rendererToToggle.enabled = false;
    }
}
