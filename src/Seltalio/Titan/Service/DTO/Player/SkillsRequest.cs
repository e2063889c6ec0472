/*
 * Sends the skill tree for the titan given by TitanType, mapping int keys to SelectedSkill values.
 */
using Seltalio.Titan.Service.DTO.Titan;
using System.Collections.Generic;

namespace Seltalio.Titan.Service.DTO.Player
{
    public class SkillsRequest
    {
        public SkillsRequest()
        {
        }

        public int TitanType { get; set; }
        public IDictionary<int, SelectedSkill> SkillTree { get; set; }
    }
}
