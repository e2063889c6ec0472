/*
 * Fixes the condition type to DestructibleStatCondition, records which stat the condition
 * concerns, and stores the optional owner as sender.
 */
using System;
public class VFXStatCondition : VFXCondition
{
	public DestructibleStatType statType
	{
		get;
		private set;
	}

	public VFXStatCondition(Type poolablevfxType, DestructibleStatType statType, PlayerController owner = null) : base(typeof(DestructibleStatCondition), poolablevfxType)
	{
		this.statType = statType;
		this.sender = owner;
	}
}
