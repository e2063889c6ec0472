/*
 * Shows a tutorial reward as either a spell icon sprite or an animated 3D unit model under the
 * holder. Non-tutorial rewards only invoke the callback. The callback fires inside the inner asset
 * callbacks once the visual is ready, since null is passed as GetAssets' own completion.
 */
using System;
using static UIMappings;
using UnityEngine;

public class TutorialMysteryBoxItem : MysteryBoxItem
{
	[SerializeField]
	private UI2DSprite sprite;

	[SerializeField]
	private UiMeshRenderer uiMeshrenderer;

	private GameObject instance;

	protected override void OnShow (Wrapper rewardItem, Action callback)
	{
		if (rewardItem.rewardItem is TutorialRewardItem)
		{
			TutorialRewardItem rew = (TutorialRewardItem)rewardItem.rewardItem;

			// Any model from an earlier show is destroyed first, so the holder keeps at most one
			// instance.
			if (instance != null)
			{

				Destroy(instance);
			}
			KAssetManager.GetAssets(
				delegate(KAssetManager manager) {
				if (rew.item.orbType == OrbType.Spell)
				{
					sprite.gameObject.SetActive(true);
					holder.SetActive(false);

					manager.GetSpellIconsAsync(
						delegate(UIOrbIconController spellcontroller) {
						
  						sprite.sprite2D = spellcontroller.GetSprite(rew.item.orbID);

						callback.SafeInvoke();
					});

				}
				else if (rew.item.orbType == OrbType.Unit)
				{
					// A Unit orb type is expected to carry UnitData; the cast throws otherwise.
					UnitData model = (UnitData)rew.item;

					manager.GetTitan3dUnitsAsync(GameManager.instance.PlayerProfile.Model.SelectedTitan.Titan.titanData, model, 
						delegate(ModelInfo modelPrefab) {

						instance = NGUITools.AddChild(holder, modelPrefab.gameObject);
						instance.gameObject.SetActive(true);
						// The model takes the holder's layer so the same camera renders it, and
						// the mesh renderers are refreshed after it is shown.
						instance.SetLayerRecursively(holder.layer);
						ModelInfo modelinfo = instance.GetComponent<ModelInfo>();
						modelinfo.animation.Play("run");

						sprite.gameObject.SetActive(false);
						holder.SetActive(true);
						callback.SafeInvoke();


						uiMeshrenderer.RefreshRenderers(false);
					});
				}


			}, null);

		}
		else
		{
			callback.SafeInvoke();
		}
	}
}
