/*
 * The base skill point entry. Its name and description are looked up from the string tables by ID.
 * InitStrings(index, skillIndex) fills empty IDs with generated keys such as SKILL_3_INDEX_1_NAME
 * and keeps any ID already set. Subclasses override the localized getters to format their values
 * into these strings.
 */
using Newtonsoft.Json;
using UnityEngine;

public class SkillPointData : ILocalizedDataObject
{
    [JsonIgnore]
    public virtual string localizedName
    {
        get
        {
            return Strings.Get(LocalizedNameId);
        }
    }

    [JsonIgnore]
    public virtual string localizedDescription
    {
        get
        {
            return Strings.Get(LocalizedDescriptionId);
        }
    }

    public UIMappings.KAssetManager.IconTypes iconType;
    public int spriteIndex = -1;
    public string LocalizedNameId;
    public string LocalizedDescriptionId;

    public void InitStrings(int index, int skillIndex)
    {
        LocalizedNameId = string.IsNullOrEmpty(LocalizedNameId) ? "SKILL_" + index + "_INDEX_" + skillIndex + "_NAME" : LocalizedNameId;
        LocalizedDescriptionId = string.IsNullOrEmpty(LocalizedDescriptionId) ? "SKILL_" + index + "_INDEX_" + skillIndex + "_DESCRIPTION" : LocalizedDescriptionId;
    }

    public void InitStrings()
    {
    }
}
