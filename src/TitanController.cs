/*
 * Loads a player's titan model from an asset bundle, parents it under this object and initialises
 * its model, skin, animation and audio controllers in order. Init starts the load coroutine. Once
 * the prefab is in place, the skin load runs asynchronously, and its callback PostSkinLoadInit
 * initialises animation and audio. Other components reach the animations through TriggerAnimation
 * and OnStartGame.
 */
using System.Collections;
using AssetBundles;
using UnityEngine;

public class TitanController : MonoBehaviour
{
	private BaseModelController modelController;

	public TitanSkinController skinController;

	public TitanAudioController audioController;

	public PlayerGameSettings mySettings;

	private bool identicalTitans;

	private TitanAnimationController animationController;

	private TitanState state;

	public void TriggerAnimation(TitanState newState)
	{
		state = newState;
		animationController.TriggerAnimationState(state);
	}

	private void CacheControllers()
	{
		modelController = GetComponentInChildren<TitanModelController>();
		skinController = GetComponentInChildren<TitanSkinController>();
		animationController = GetComponentInChildren<TitanAnimationController>();
	}

	public void Init(PlayerGameSettings[] settings, PlayerGameSettings mySettings, bool identicalTitans)
	{
		this.mySettings = mySettings;
		this.identicalTitans = identicalTitans;
		StartCoroutine(LoadPrefabFromBundleAsync(this.mySettings));
	}

	public void InitForMenu(int titanID)
	{
		CacheControllers();
	}

	private IEnumerator LoadPrefabFromBundleAsync(PlayerGameSettings settings)
	{
		yield return StartCoroutine(CoLoadPrefabFromBundleAsync(settings));
		TriggerAnimation(TitanState.Idle);
	}

	private IEnumerator CoLoadPrefabFromBundleAsync(PlayerGameSettings settings)
	{
		TitanData data = InterfaceStaticData.GetTitanData(settings.titanID);
		string titanName = data.referenceName;
		string assetName = titanName + "_prefab";
		// The bundle is the lowercased reference name plus pack and the asset is the reference
		// name plus _prefab; for example, reference name Ogre loads Ogre_prefab from ogrepack.
		AssetBundleLoadAssetOperation request = Singleton<UnityAssetBundleManager>.instance.LoadAssetAsync(titanName.ToLower() + "pack", assetName, typeof(GameObject));
		// If the bundle manager returns no request, nothing is instantiated and the child
		// controllers stay uncached.
		if (request == null)
		{
			yield break;
		}
		yield return StartCoroutine(request);
		if (request != null)
		{
			GameObject titanModel = Object.Instantiate(request.GetAsset<GameObject>());
			// Resetting local position and scale places the model at this object's origin at unit
			// size.
			titanModel.transform.parent = base.transform;
			titanModel.transform.localScale = Vector3.one;
			titanModel.transform.localPosition = Vector3.zero;
			CacheControllers();
			modelController.Init(settings);
			skinController.Init(this, PostSkinLoadInit);
		}
	}

	private void PostSkinLoadInit()
	{
		animationController.Init(this, identicalTitans);
		audioController = GetComponentInChildren<TitanAudioController>();
		audioController.Init(mySettings);
	}

	internal void OnStartGame()
	{
		animationController.OnStartGame();
	}
}
