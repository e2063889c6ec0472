using UnityEngine;

/// <summary>
/// Holds a unit's current combat traits; each setter stores the value and then raises
/// OnBehaviourChanged.
/// </summary>
public class UnitBehaviourController : MonoBehaviour
{
	//This class may changed some behaviour tipes in the game according a stnd and current events
	private UnitController unitController;

	public delegate void EventHandler ();

	public event EventHandler OnBehaviourChanged;
	
	//Specifies the type of attack
	public UnitAttackType attackType { get; private set;}
	
	//Type of weapons in use
	public ProjectileType projectileType { get; private set; }
	
	//Ability to act on units.
	public UnitIntangiblenessType intangibleness { get; private set;}
	
	//If true, unit is fortified
	public bool isFortified {get; private set;}
	
	//If true, unit is underground
	public bool isUnderground {get; private set;}
	
	public bool canCapture {get; private set;}
	
	//If true, unit can't movie on next turn
	public bool movementDisabled {get; private set;}
	
	//If true, unit can't make battle on next turn
	public bool battleDisabled {get; private set;}
		
	/// <summary>
	/// Restores attack, weapon and intangibleness from the unit data; clears fortified and both
	/// disabled flags. Underground and capture are left as they are.
	/// </summary>
	public void Reset()
	{		
		attackType = InterfaceStaticData.GetUnitData (unitController.unitID).attackType;
		projectileType = InterfaceStaticData.GetUnitData (unitController.unitID).projectileType;
		intangibleness = InterfaceStaticData.GetUnitData (unitController.unitID).intangibleness;
		isFortified = false;
		movementDisabled = false;
		battleDisabled = false;
		// Raised without a null check, so at least one listener must be subscribed before Reset
		// runs.
		OnBehaviourChanged();
	}
		
	/// <summary>
	/// Must run before any setter or Reset, since both read unitController.
	/// </summary>
	public void Init (UnitController unitController)
	{
		this.unitController = unitController;
		Reset();
	}	
	
	public void SetIntangibleness (UnitIntangiblenessType intangibleness)
	{
		this.intangibleness = intangibleness;
		OnBehaviourChanged();
	}
	
	public void SetIsFortified (bool isFortified)
	{
		this.isFortified = isFortified;
		OnBehaviourChanged();
	}
	
	public void SetAttackType (UnitAttackType attackType)
	{
		this.attackType = attackType;
		OnBehaviourChanged();
	}
	
	public void SetProjectileType (ProjectileType projectileType)
	{
		this.projectileType = projectileType;
		OnBehaviourChanged();
	}
	
	public void SetIsUnderGround (bool isUnderground)
	{
		this.isUnderground = isUnderground;
		// The UI is refreshed before listeners are told, so they see it already updated.
		unitController.UpdateUI();
		OnBehaviourChanged();
	}
	
	public void SetMovementDisabled (bool movementDisabled)
	{
		this.movementDisabled = movementDisabled;
		OnBehaviourChanged();
	}

	public void SetBattleDisabled (bool battleDisabled)
	{
		this.battleDisabled = battleDisabled;
		OnBehaviourChanged();
	}
}
