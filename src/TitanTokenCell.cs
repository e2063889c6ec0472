/*
 * Holds inspector-assigned references for one titan token's display, plus a serializable list of
 * per-heart entries, each with its own sprites and tweens; the class defines no behavior of its
 * own.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TitanTokenCell : MonoBehaviour {

	public UiMeshRenderer uiMeshRenderer;
	public GameObject modelHolder;
	public UISprite glowSprite;

	public UIWidget crossUIWidget;

	public TweenScale crossTweenScale;
	public UISprite leftCrosSprite;
	public UISprite rightCrossSprite;

	public int titanID;


	// Heart Tiles
	public  List<HeartTitanTokenCell> tokenHearts;

	public List<GameObject> titanTokenModels;

	/// <summary>
	/// Serializable lets Unity save these entries inside the tokenHearts list and edit them in the
	/// inspector.
	/// </summary>
	[Serializable]
	public class HeartTitanTokenCell{
		public int titanID;

		public UISprite heartSlot;
		public UISprite heartIcon;

		public TweenScale heartTweenScale;

		public TweenScale crossTweenScale;
		public UISprite leftCrosSprite;
		public UISprite rightCrossSprite;
		public UIWidget crossUIWidget;
	}
}
