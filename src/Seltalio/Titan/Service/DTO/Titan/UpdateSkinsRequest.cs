/*
 * Sets the selected skin of several titans at once, as a map of int keys to skin numbers.
 */
using Seltalio.Titan.Service.DTO.Common;
using System.Collections.Generic;

namespace Seltalio.Titan.Service.DTO.Titan
{
    public class UpdateSkinsRequest
    {
        public UpdateSkinsRequest()
        {
        }

        public IDictionary<int, int> TitansSelectedSkin { get; set; }
    }
}
