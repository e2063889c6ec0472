/*
 * Places a titan's model meshes for play from serialized left-side placement data, mirrors them
 * for whichever side the player occupies, and enlarges the whole titan on 4:3 screens.
 */
using System;
using UnityEngine;

public class TitanModelController : BaseModelController
{
	[Serializable]
	private struct TitanPlacementInfo
	{
		public Vector3 inGameLeftSidePos;

		public Vector3 inGameLeftSideRot;

		public Vector3 inGameScale;
	}

	private const float iPadScaleFactor = 1.41f;

	[SerializeField]
	private TitanPlacementInfo placementInfo;

	[SerializeField]
	private GameObject manaPotionFX;

	[SerializeField]
	private GameObject[] models;

	[SerializeField]
	private bool moveManaPotionFX = true;

	public override void Init(PlayerGameSettings settings)
	{
		mySettings = settings;
		SetModelOrientation();
	}

	protected override void SetModelOrientation()
	{
		for (int i = 0; i < models.Length; i++)
		{
			models[i].transform.localPosition = placementInfo.inGameLeftSidePos;
			models[i].transform.localRotation = Quaternion.Euler(placementInfo.inGameLeftSideRot);
			models[i].transform.localScale = placementInfo.inGameScale;
		}
		// Only at a 4:3 aspect is the root scaled by 1.41; for example, 2048x1536 gives 1.3333.
		if (Mathf.Approximately(1.333333f, (float)Screen.width / Screen.height))
		{
			base.transform.localScale = Vector3.one * 1.41f;
		}
		if (mySettings.isLocalPlayer)
		{
			// The local titan keeps the left-side position and is mirrored by negating its x
			// scale.
			for (int j = 0; j < models.Length; j++)
			{
				Vector3 localScale = models[j].transform.localScale;
				localScale.x *= -1f;
				models[j].transform.localScale = localScale;
			}
		}
		else
		{
			// The stored field itself is negated, so each further call flips the remote position
			// back.
			placementInfo.inGameLeftSidePos.x *= -1f;
			for (int k = 0; k < models.Length; k++)
			{
				models[k].transform.localPosition = placementInfo.inGameLeftSidePos;
			}
			if (moveManaPotionFX && manaPotionFX != null)
			{
				Vector3 localPosition = manaPotionFX.transform.localPosition;
				// The remote titan's mana potion FX x is forced to be non-negative.
				localPosition.x = Mathf.Abs(localPosition.x);
				manaPotionFX.transform.localPosition = localPosition;
			}
		}
	}
}
