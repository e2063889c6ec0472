/*
 * The group of skill points for one level, holding two default modifiers unless set otherwise.
 * Setting Index generates string IDs for each entry, using the entry's position as skillIndex.
 */
using UnityEngine;

[System.Serializable]
public class SkillPointGroupData
{
    public int level;
    public SkillPointData[] skillPoints = new SkillPointData[] { new SPDefaultModifierData(), new SPDefaultModifierData() };

    public int Index
    {
        set
        {
            for (int i = 0; i < skillPoints.Length; i++)
            {
                skillPoints[i].InitStrings(value, i);
            }
        }
    }
}
