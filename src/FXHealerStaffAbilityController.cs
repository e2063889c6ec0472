/*
 * Drives the healer staff's charge animation from the owner's ability timer. While the staff is
 * live, each frame scrubs the charge state to the value from GetNextTimedAbilityValue.
 * PlayReleaseAnimation plays release and suspends the scrubbing for 0.61 s, until FlipBool flips
 * the flag back. Activate shows the staff and subscribes to the owner's OnRemove, which hides the
 * staff and unsubscribes; OnDisable also unsubscribes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXHealerStaffAbilityController : GenericUnitVisual
{
  [SerializeField] private Animator anim;
  private UnitController unitController;
  [SerializeField] private bool isLive;
  [SerializeField] private Renderer[] rends;
  private bool isReleasePlaying;
  private float glowT;

  private void ToggleAnimator(bool toggle)
  {
    anim.enabled = toggle;
    for (var i = 0; i < rends.Length; i++)
    {
      rends[i].enabled = toggle;
    }
    // The renderers, the animator and its object are switched together, so hiding leaves nothing
    // drawn or animating.
    anim.gameObject.SetActive(toggle);
  }

  private void Awake()
  {
    isLive = false;
    // Starting hidden and not live keeps Update idle until Activate supplies a controller.
    ToggleAnimator(false);
  }

  public override void Activate(UnitController unitController)
  {
    this.unitController = unitController;
    ToggleAnimator(true);
    isLive = true;
    unitController.OnRemove += OnRemove;
  }

  public void PlayReleaseAnimation()
  {
    isReleasePlaying = true;
    anim.Play("release", 0);
    StartCoroutine(FlipBool(0.61f));
  }

  private void Update()
  {
    if (!isLive)
      return;
    glowT = unitController.abilityController.GetNextTimedAbilityValue();
    // A value of 1 or more wraps to 0, so a value of 1.0 plays the first frame of charge instead
    // of its end.
    if (glowT >= 1f)
      glowT = 0f;
    if (isReleasePlaying == false)
      anim.Play("charge", 0, glowT);
  }

  private IEnumerator FlipBool(float dur)
  {
    yield return new WaitForSeconds(dur);
    isReleasePlaying = !isReleasePlaying;
  }

  private void UnSubscribe()
  {
    // Covers OnDisable running before any Activate, when no controller has been stored yet.
    if (unitController)
      unitController.OnRemove -= OnRemove;
  }

  private void OnRemove()
  {
    ToggleAnimator(false);
    isLive = false;
    UnSubscribe();
  }

  private void OnDisable()
  {
    UnSubscribe();
  }
}
