/*
 * Attaches a fortify effect to the bone marked by BoneLocatorScript under the owner's active
 * model, shows it for about 2.16 seconds, then detaches it and returns it to the pool. Activate
 * and Deactivate each stop the other's stored coroutine, so a pending cleanup cannot tear down a
 * fresh activation. FxRoutine snaps the transform to its parent's origin, shows the child object,
 * and fires ActivateImmediately after 0.16 s. After 2 s more it calls Deactivate, which runs
 * CleanupRoutine.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FXDefenderFortifyAbilityController: AbilityVFXController
{
  [SerializeField] private GameObject _fxGameObject;

  private Coroutine _fxRoutine;
  private Coroutine _cleanupRoutine;

  private void Deactivate()
  {
    if(_fxRoutine != null)
      StopCoroutine(_fxRoutine);

    _cleanupRoutine = StartCoroutine(CleanupRoutine());
  }

  private void Activate(Transform targetTransform)
  {
    if(_cleanupRoutine != null)
      StopCoroutine(_cleanupRoutine);

    _fxRoutine = StartCoroutine(FxRoutine(targetTransform));
  }

  private void Activate()
  {
    Activate(null);
  }

  private IEnumerator<WaitForSeconds> FxRoutine(Transform targetTransform)
  {
    // A null target, as the parameterless Activate passes, keeps the current parent, so the reset
    // below is relative to that parent.
    if(targetTransform != null)
    {
      gameObject.transform.SetParent(targetTransform, false);
    }
    transform.localPosition = Vector3.zero;
    transform.localRotation = Quaternion.identity;
    transform.localScale = Vector3.one;

    ToggleAnimator(true);

    _fxGameObject.SetActive(true);

    yield return new WaitForSeconds(0.16f);

    anim.SetTrigger("ActivateImmediately");

    yield return new WaitForSeconds(2f);

    Deactivate();
  }

  private IEnumerator<WaitForSeconds> CleanupRoutine()
  {
    // A zero wait still moves the teardown to a later frame instead of running it inside the
    // caller.
    yield return new WaitForSeconds(0f);
    ToggleAnimator(false);
    _fxGameObject.SetActive(false);

    // Detaching with worldPositionStays false and then zeroing the world position leaves the
    // pooled object at the origin.
    gameObject.transform.SetParent(null, false);
    gameObject.transform.position = Vector3.zero;

    ReturnToPool();
  }

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    // GetComponentInChildren returns null when the active model has no BoneLocatorScript, and
    // reading .transform on null then throws.
    Activate(owner.modelController.activeModel.GetComponentInChildren<BoneLocatorScript>().transform);
  }
}
