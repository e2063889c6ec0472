/*
 * A marker skill point type that carries no fields beyond SkillPointData.
 */
using UnityEngine;

public class SPEnableDeckBuidlingData : SkillPointData
{
}
