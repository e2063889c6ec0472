/*
 * Keeps one pooled sustained effect alive while a condition is active from a direct source, an
 * aura, or both. The first Activate takes an effect of poolablevfxType from the PoolManager,
 * parents it to the VFXController and starts it; later calls only set a flag. Deactivate clears
 * one flag and returns the effect only when neither flag is still set.
 */
using System;
using UnityEngine;
public class VFXCondition
{
	public bool isActive
	{
		get;
		protected set;
	}

	public bool isAuraActive
	{
		get;
		protected set;
	}

	public Type conditionType
	{
		get;
		protected set;
	}

	public Type poolablevfxType
	{
		get;
		protected set;
	}

	public PlayerController sender
	{
		get;
		set;
	}

	public ISustainVFXController sustainVFX
	{
		get;
		protected set;
	}

	public VFXCondition(Type conditionType, Type poolablevfxType)
	{
		this.conditionType = conditionType;
		this.poolablevfxType = poolablevfxType;
	}

	public void Activate(VFXController VFXController, bool isAura, PlayerController sender = null)
	{
		// An effect is spawned only when neither flag is set, so an aura plus a direct activation
		// share one instance.
		if (!this.isActive && !this.isAuraActive)
		{
			this.sustainVFX = (ISustainVFXController)Singleton<PoolManager>.instance.GetPoolable(this.poolablevfxType);
			this.sustainVFX.transform.parent = VFXController.transform;
			this.sustainVFX.transform.localPosition = Vector3.zero;
			// Lane controllers pass their lane and the sender, and unit controllers pass their
			// unit. Any other controller type leaves the effect parented but never activated.
			if (VFXController is LaneVFXController)
			{
				this.sustainVFX.Activate(((LaneVFXController)VFXController).laneController, sender);
			}
			if (VFXController is UnitVFXController)
			{
				this.sustainVFX.Activate(VFXController.unitController);
			}
		}
		if (isAura)
		{
			this.isAuraActive = true;
		}
		else
		{
			this.isActive = true;
		}
	}

	public void Deactivate(VFXController VFXController, bool isAura)
	{
		if (isAura)
		{
			this.isAuraActive = false;
		}
		else
		{
			this.isActive = false;
		}
		if (!this.isActive && !this.isAuraActive && this.sustainVFX != null)
		{
			this.sustainVFX.Deactivate();
			this.sustainVFX = null;
		}
	}

	/// <summary>
	/// Clears both flags at once and releases the sustainVFX reference, like Deactivate.
	/// </summary>
	public void ForceRemoveSpell()
	{
		this.isActive = (this.isAuraActive = false);
		if (this.sustainVFX != null)
		{
			this.sustainVFX.Deactivate();
			this.sustainVFX = null;
		}
	}

	public void TriggerConditionEffect(int effectIndex)
	{
		if (this.sustainVFX != null)
		{
			this.sustainVFX.TriggerConditionEffect(effectIndex);
		}
	}
}
