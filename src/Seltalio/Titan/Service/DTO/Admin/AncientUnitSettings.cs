/*
 * Settings for an ancient unit: its starting level and upgrade costs keyed by int.
 */
using System.Collections.Generic;

namespace Seltalio.Titan.Service.DTO.Admin
{
    public class AncientUnitSettings
    {
        public AncientUnitSettings()
        {
        }

        public int StartingLevel { get; set; }

        public Dictionary<int, AncientUnitUpgradeCost> Upgrades { get; set; }
    }
}
