/*
 * Deselects units and spells, given as id lists, for the titan given by TitanType.
 */
using System.Collections.Generic;

namespace Seltalio.Titan.Service.DTO.Titan
{
	public class DeselectUnitsAndSpellsRequest
	{
		public DeselectUnitsAndSpellsRequest()
		{
		}

		public int TitanType { get; set; }
		public IList<int> UnitsToDeselect { get; set; }
		public IList<int> SpellsToDeselect { get; set; }
	}
}
