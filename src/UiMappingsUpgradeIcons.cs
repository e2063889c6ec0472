/*
 * Picks a sprite list by orb ID modulo the number of lists, then a sprite by the selected titan's
 * ID clamped to that list. Example: 5 lists and orbID 7 give list 2.
 */
using UnityEngine;
using System.Collections.Generic;
using static UIMappings;

public class UiMappingsUpgradeIcons : MonoBehaviour , UIAbstractOrbIconController
{
		#region Fields

		[SerializeField]
		private Ui2dSpriteList[] sprites;

		public TitanData Selectedtitan {
				private get;
				set;
		}

		#endregion


		
		[System.Serializable]
		public class Ui2dSpriteList : SerializableList<Sprite>
		{

		}

		#region UIAbstractOrbIconController implementation
		public Sprite GetSprite (int orbID)
		{
			Ui2dSpriteList list = sprites [orbID % sprites.Length];

			// A missing titan is replaced with a new TitanData, so lookup always has an ID.
			Selectedtitan = Selectedtitan ?? new TitanData();

			return list.List [Mathf.Clamp(Selectedtitan.ID,0,list.List.Count - 1)];

		}
		#endregion

		
	
}
