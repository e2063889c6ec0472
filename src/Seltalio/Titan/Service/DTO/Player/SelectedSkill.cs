/*
 * Skill selection values None 0, First 1 and Second 2, the same numbers as SkillType.
 */
namespace Seltalio.Titan.Service.DTO.Player {
    public enum SelectedSkill {
        None = 0,
        First = 1,
        Second = 2,
    }
}
