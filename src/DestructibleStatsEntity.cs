/*
 * A serializable pair of a stat type and its value. The empty constructor allows creation without
 * arguments.
 */
using System;
using UnityEngine;

[Serializable]
public class DestructibleStatsEntity
{
	public DestructibleStatType statType;
	public float value;

	public DestructibleStatsEntity()
	{ }

	public DestructibleStatsEntity(DestructibleStatType statType, float value)
	{
		this.statType = statType;
		this.value = value;
	}
}
