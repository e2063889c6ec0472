/*
 * Shows a floating mana-change number over a unit in the game UI. Init moves the pop-up under the
 * UI controller and takes the last AbilityManaChange among the ability's effects. It scales the
 * amount for ancient-orb units, writes the label and places the pop-up at the unit's UI element.
 * CoAnimate fades in over 0.1 s, rises 40 units over 0.8 s with a BackIn ease, and starts a 0.6 s
 * fade-out at 0.6 s. When the fade ends, it resets alpha to 0 and returns to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Magic;
using UnityEngine.UI;
using System.Text;

public class FXUIManaPopUpController : AbilityVFXController
{
  [SerializeField]
  private Image iconMana;

  [SerializeField]
  private Text txtAmount;

  private RectTransform rectTransform;
  private CanvasGroup canvasGroup;

  private float upTravelTime = 0.8f;
  private float alphaFadeInTime = 0.1f;
  private float alphaFadeOutTime = 0.6f;

  private string amountString = string.Empty;
  private StringBuilder stringBuilder;

  private void Awake()
  {
    rectTransform = GetComponent<RectTransform>();
    canvasGroup = GetComponent<CanvasGroup>();
    stringBuilder = new StringBuilder();
  }

  private IEnumerator CoAnimate()
  {
    Go.to(canvasGroup, alphaFadeInTime, new GoTweenConfig()
      .floatProp("alpha", 1f)
    );
		
    Go.to(rectTransform, upTravelTime, new GoTweenConfig()
      .anchoredPosition(rectTransform.anchoredPosition + Vector2.up * 40f)
      .setEaseType(GoEaseType.BackIn)
    );

    // The fade-out starts before the rise is done, so both run together for the last 0.2 s of
    // travel.
    yield return new WaitForSeconds(0.6f);

    Go.to(canvasGroup, alphaFadeOutTime, new GoTweenConfig()
      .floatProp("alpha", 0f)
    );

    // Waiting the full fade time keeps the pop-up from being pooled while it is still visible.
    yield return new WaitForSeconds(alphaFadeOutTime);

    ResetPoolable();
    ReturnToPool();
  }

  public override void ResetPoolable()
  {
    base.ResetPoolable();
    // Alpha is zeroed after the base reset, so the next use starts invisible and CoAnimate can
    // fade it in.
    canvasGroup.alpha = 0f;
  }

  public override void Init(UnitController owner, List<UnitController> targetList, UnitAbility unitAbility)
  {
    transform.SetParent(Singleton<UIGameController>.instance.transform);
    // SetParent keeps the world transform and rewrites the local scale, so the scale is reset to 1
    // afterwards.
    transform.localScale = Vector3.one;

    AbilityManaChange manaChange = null;

    for (int j = 0; j < unitAbility.abilityEffects.Length; j++)
    {
      // A later mana effect overwrites an earlier one, so only the last is shown.
      if (unitAbility.abilityEffects[j] is AbilityManaChange)
      {
        manaChange = (AbilityManaChange)unitAbility.abilityEffects[j];
      }
    }

    // Without a mana effect the amount is 0, and the label below keeps whatever text it had
    // before.
    int change = manaChange != null ? manaChange.amount : 0;

    // Ancient-orb units scale the amount by their player's upgrade level, as AbilityManaChange does.
    if( InterfaceStaticData.GetUnitData( owner.unitID ).orbIsAncient )
    {
      int targetUpgradeLevel = owner.player.settings.ancientUnitUpgrade;
      change = (int)InterfaceStaticData.GetUnitData( owner.unitID ).ModifyStatValueBasedOnLevel( targetUpgradeLevel, DestructibleStatType.ManaPrAttack, change );
    }

    if (manaChange != null)
    {
      amountString = string.Empty;
      // Setting Length to 0 empties the reused builder without allocating a new one.
      stringBuilder.Length = 0;

      // The sign follows the unscaled amount, while the digits come from the scaled value; an
      // amount of 0 writes an empty label.
      if (manaChange.amount > 0)
      {
        stringBuilder.Append("+");
        stringBuilder.Append(change.ToString());
      }
      else if (manaChange.amount < 0)
      {
        stringBuilder.Append("-");
        stringBuilder.Append(change.ToString());
      }

      amountString = stringBuilder.ToString();

      txtAmount.text = amountString;
    }
    else
    {
    }

    // The pop-up starts at the world position of the unit's UI element, and the rise in CoAnimate
    // is measured from there.
    rectTransform.position = owner.uiUnitController.transform.position;

    StartCoroutine(CoAnimate());
  }
}
