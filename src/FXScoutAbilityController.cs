/*
 * Attaches the scout effect under the owner's VFX controller, turned 180 degrees about y for the
 * opponent. It waits to show until the owner's attack lands: attack start plus one attack period
 * times the unit's impact delay, minus the current network time. It then plays Motion for one
 * second, hides itself and returns to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXScoutAbilityController: AbilityVFXController
{
  [SerializeField] private GameObject _effectGO;

  private void Awake()
  {
    if(anim == null)
      anim = GetComponent<Animator>();
  }

  private void Start()
  {
    base.Start();
    Deactivate();
  }

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    transform.SetParent(owner.vfxController.transform, false);
    transform.localPosition = Vector3.zero;
    transform.localScale = Vector3.one;

    float yRot = (owner.player.isLocalPlayer) ? 0f : 180f;
    transform.localRotation = Quaternion.Euler(0f, yRot, 0f);

    // Example: an attack starting at 10.0 with attack speed 2 and impact delay 0.5 lands at 10.25;
    // at network time 10.1 Activate runs 0.15 s later.
    double impactTime = owner.attackStartTime
      + ( 1.0f / owner.stats.GetStatValue(DestructibleStatType.AttackSpeed)
      * InterfaceStaticData.GetUnitData(owner.unitID).attackImpactDelay )
      - NetworkSingleTon<TimeManager>.instance.networkTime;

    // Invoke finds the parameterless Activate by its name, so renaming that method breaks this
    // call.
    Invoke("Activate", (float)impactTime);
  }

  private void Activate()
  {
    StartCoroutine(FxRoutine());
  }

  private IEnumerator<WaitForSeconds> FxRoutine()
  {
    if(_effectGO != null)
        _effectGO.SetActive(true);

    ToggleAnimator(true);

    anim.Play("Motion");

    yield return new WaitForSeconds(1f);

    Deactivate();
  }

  private void Deactivate()
  {
    anim.enabled = false;
    if(_effectGO != null)
      _effectGO.SetActive(false);

    ToggleAnimator(false);

    ReturnToPool();
  }
}
