/*
 * Blade visual hidden at start and shown by Play. After a serialized delay it enables the
 * animator, its object and every renderer, then restarts the hashimpact state on layer 0. It hides
 * them all again after duration seconds, 1.167 by default. Activate does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXVampireBladeController : GenericUnitVisual
{
  [SerializeField] private Animator anim;
  [SerializeField] private float delay;
  [SerializeField] private Renderer[] renderers;
  [SerializeField]
  private float duration = 1.167f;

  private void Start()
  {
    ToggleAnimator(false);
  }

  public override void Activate(UnitController unitController)
  {
  }

  public override void Play()
  {
    StartCoroutine(DelayedPlay());
  }

  private IEnumerator DelayedPlay()
  {
    yield return new WaitForSeconds(delay);

    ToggleAnimator(true);
    // Normalized time 0 restarts the state even when an earlier Play left it running.
    anim.Play(Singleton<SpellManager>.instance.hashimpact, 0, 0f);
    yield return new WaitForSeconds(duration);
    ToggleAnimator(false);
  }

  private void ToggleAnimator(bool toggle)
  {
    anim.gameObject.SetActive(toggle);
    anim.enabled = toggle;

    for (int i = 0; i < renderers.Length; i++)
    {
      renderers[i].enabled = toggle;
    }
  }
}
