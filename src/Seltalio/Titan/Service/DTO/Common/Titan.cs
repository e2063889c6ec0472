/*
 * Holds one titan's state: its skill tree of int keys to SkillType, the deselected unit and spell
 * ids, and skins keyed by int with the selected one.
 */
using System;
using System.Collections.Generic;

namespace Seltalio.Titan.Service.DTO.Common
{
	public class Titan
	{
		public Titan()
		{
		}

		public int TitanType { get; set; }

		public IDictionary<int, SkillType> SkillTree { get; set; }

		public IList<int> DeselectedUnits { get; set; }
		public IList<int> DeselectedSpells { get; set; }

		public IDictionary<int, Skin> Skins { get; set; }
		public int SelectedSkin { get; set; }
	}

	/// <summary>
	/// Per-skin progress, and whether island mastery is unlocked or how many tokens it still needs.
	/// </summary>
	public class Skin
	{
		public Skin()
		{
		}

		public int Progress { get; set; }
		public bool IslandMasteryUnlocked { get; set; }
		public int TokensToUnlockMastery { get; set; }
	}
}
