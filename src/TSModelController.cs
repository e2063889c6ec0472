/*
 * Loads a titan's model from an asset bundle and then applies a skin to it, tracking progress
 * through LoadStatus values. Init clears the skin and starts the mesh coroutine. LoadTexture
 * records the requested skin, raises OnSkinChanged and starts the texture coroutine. That
 * coroutine does nothing until the mesh is loaded, so a skin requested early is applied when
 * CoLoadMesh finishes. While applying, it waits on a flag set by the skin controller's callback,
 * and it restarts if a different skin was requested in the meantime.
 */
using System;
using System.Collections;
using UnityEngine;

public class TSModelController : MonoBehaviour
{
    /// <summary>
    /// Raised from LoadTexture with the new skin as soon as it is requested, before the texture is
    /// actually applied.
    /// </summary>
    public Action<TitanSkinData> OnSkinChanged;
    public enum LoadStatus
    {
        Unloaded, Loading, Loaded
    }

    public TitanSkinController skinController { get; private set; }
    public Color fadeOnLoadColor { get; private set; }
    public TitanData titanData { get; private set; }
    public TitanSkinData titanSkinData { get; private set; }
    public LoadStatus meshLoadStatus { get; private set; }
    public LoadStatus textureLoadStatus { get; private set; }

    /// <summary>
    /// Set by the SkinIsLoaded callback and polled by CoLoadTexture; it is cleared after each wait
    /// so the next load waits again.
    /// </summary>
    private bool tempIsSkinLoaded;
    private Vector3 defaultLocalPosition;

    public void Init(TitanData titanData)
    {
        this.titanData = titanData;
        titanSkinData = null;
        LoadMesh();
    }

    void LoadMesh()
    {
        StartCoroutine(CoLoadMesh(SkinChangeVFXIntensity.None));
    }

    public void LoadTexture(TitanSkinData titanSkinData, SkinChangeVFXIntensity vfxIntensity = SkinChangeVFXIntensity.FlashColorAndParticles)
    {
        // This is a reference comparison; requesting the same skin object again starts nothing and
        // raises no event.
        if (this.titanSkinData == titanSkinData) return;
        this.titanSkinData = titanSkinData;
        StartCoroutine(CoLoadTexture(vfxIntensity));
        OnSkinChanged.SafeInvoke(this.titanSkinData);
    }

    public void ShowCelebrationAnimation()
    {
        if (skinController != null)
        {
            TitanAnimationController anim = skinController.GetComponent<TitanAnimationController>();
            anim.TriggerAnimationState(TitanState.ManaPotion);
        }
    }

    IEnumerator CoLoadMesh(SkinChangeVFXIntensity vfxIntensity = SkinChangeVFXIntensity.FlashColorAndParticles)
    {
        if (meshLoadStatus == LoadStatus.Loading) {
            ("Loading mesh for model " + titanData.ID + " more than once. This should not happen.").LogError();
            yield break;
        }
        meshLoadStatus = LoadStatus.Loading;
        // Waits one frame before starting the bundle load.
        yield return null;

        // The bundle name is the lowercased reference name plus "pack", while the asset name keeps
        // its case; for example "Ogre" gives bundle "ogrepack" and asset "Ogre_prefab".
        string bundleName = titanData.referenceName.ToLower() + "pack";
        string assetName = titanData.referenceName + "_prefab";
        var abl = AssetBundles.UnityAssetBundleManager.instance.LoadAssetAsync(bundleName, assetName, typeof(GameObject));
        yield return StartCoroutine(abl);
        GameObject titanGameObject = UnityEngine.Object.Instantiate(abl.GetAsset<GameObject>());

        if (titanGameObject == null) {
            ("Cannot load titan model: " + assetName).LogError();
            yield break;
        }
        titanGameObject.transform.SetParent(transform);
        titanGameObject.transform.localPosition = titanData.normalizedPosition;
        titanGameObject.transform.localScale = titanData.normalizedlScale;
        titanGameObject.transform.localRotation = Quaternion.Euler(titanData.normalizedRotation);
        skinController = titanGameObject.GetComponentInChildren<TitanSkinController>();
        TitanAnimationController titanAnimation = skinController.GetComponent<TitanAnimationController>();
        titanAnimation.Init(titanData.ID);
        titanAnimation.TriggerAnimationState(TitanState.Idle);
        // On the failure path above, meshLoadStatus stays Loading, which also keeps CoLoadTexture
        // from running for this model.
        meshLoadStatus = LoadStatus.Loaded;

        // Applies any skin requested through LoadTexture while the mesh was still loading, since
        // CoLoadTexture exited early at that time.
        if (titanSkinData != null)
        {
            StartCoroutine(CoLoadTexture(vfxIntensity));
        }
    }

    IEnumerator CoLoadTexture(SkinChangeVFXIntensity vfxIntensity = SkinChangeVFXIntensity.FlashColorAndParticles)
    {
        if (meshLoadStatus != LoadStatus.Loaded)
        {
            yield break;
        }

        if (textureLoadStatus == LoadStatus.Loading)
        {
            yield break;
        }
        
        // Keeps a snapshot of the requested skin so a change made during the wait can be detected
        // afterwards.
        TitanSkinData loadingSkinData = titanSkinData;
        // While the skin is being applied, meshLoadStatus reads Loading. A second CoLoadTexture
        // started during this time exits at the first check, and
        // TitanSelectorController.OnClickSetSkin refuses changes.
        meshLoadStatus = LoadStatus.Loading;
        skinController.ActivateSkin(titanSkinData.skinID, SkinIsLoaded, vfxIntensity);
        while (!tempIsSkinLoaded)
        {
            yield return null;
        }
        tempIsSkinLoaded = false;
        meshLoadStatus = LoadStatus.Loaded;
        // Example: skin A is applying when skin B is requested. B's coroutine exits early, A's
        // finishes, sees that titanSkinData is now B, and starts again for B using the default
        // FlashColorAndParticles intensity.
        if (loadingSkinData != titanSkinData) {
            // Retrieve the newest skin and load that one instead.
            StartCoroutine(CoLoadTexture());
        }
    }

    void SkinIsLoaded()
    {
        tempIsSkinLoaded = true;
    }

}
