/*
 * Applies an island's visual skin and plays a short damage flash on it. CoInit stores the island
 * and runs CoActivateSkin for the settings' skin ID. CoActivateSkin loads each geo set's texture
 * from the titan's asset bundle without blocking, builds a runtime material, and collects the main
 * set plus the tintable sets into islandFlashRenderers. DamageFlash fades each collected
 * renderer's _FlashColor from flashColor to black over 0.15 seconds. isFlashing blocks a new flash
 * until the reset coroutine clears it. DamageFlash depends on CoActivateSkin having finished,
 * since islandFlashRenderers is null until the end of that coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IslandSkinController : BaseSkinController
{
    /// <summary>
    /// Used when a geo set has no shader path. It is also written back into that set.
    /// </summary>
    private const string defaultShaderPath = "Unlit/ColorMultiply";

    public IslandSkin[] skins;
    private IslandController islandController;
    /// <summary>
    /// Set true by CoFlash and cleared by ResetFlashState after the flash duration.
    /// </summary>
    private bool isFlashing;
    /// <summary>
    /// Shader property IDs are cached in Awake so that SetColor calls avoid looking up the name
    /// string each time.
    /// </summary>
    private int flashColorID;
    
    [SerializeField]
    private GeoSet mainSet;
    /// <summary>
    /// Used in place of the island's titan ID when islandController is null.
    /// </summary>
    [SerializeField]
    private int defaultTitanID;
    private Renderer[] islandFlashRenderers;

    [SerializeField]
    private Color flashColor;
    /// <summary>
    /// Created once with the first delay it receives and reused afterwards. Every call from
    /// DamageFlash passes 0.15.
    /// </summary>
    private WaitForSeconds flashWait;
    private int shadowColorID;

    private bool canFlash = true;

    private void Awake()
    {
        flashColorID = Shader.PropertyToID("_FlashColor");
        shadowColorID = Shader.PropertyToID("_ShadowColor");
    }

    public IEnumerator CoInit(IslandController islandController)
    {
        this.islandController = islandController;
        yield return StartCoroutine(CoActivateSkin(islandController.settings.islandSkinID));
    }

    private IEnumerator CoActivateSkin(int skinID)
    {
        // The main set's renderer always flashes, whichever skin is chosen.
        List<Renderer> flashList = new List<Renderer>();
        flashList.Add(mainSet.renderer);
        for (int i = 0; i < skins.Length; i++)
        {
            // Only a skin that matches and is marked useable gets loaded. A matching skin that is
            // not useable is neither loaded nor hidden below.
            if ((skinID == skins[i].skinID) && skins[i].useable)
            {
                foreach (GeoSet set in skins[i].geoSets)
                {
                    // Each renderer stays hidden while its texture loads. All of them are
                    // re-enabled together in the second loop.
                    set.renderer.enabled = false;
                    Texture tex = null;

                    int titanID = -1;
                    if (islandController == null)
                    {
                        titanID = defaultTitanID;
                    }
                    else
                    {
                        titanID = islandController.settings.titanID;
                    }

                    TitanData data = InterfaceStaticData.GetTitanData(titanID);
                    // Dev titans use the texture pack of titan data ID 2 instead of their own.
                    if (data.isDevTitan)
                    {
                        data = InterfaceStaticData.GetTitanData(2);
                    }

                    string assetName = set.texturePath;
                    // Dots are stripped from the asset name, so "rock.png" becomes "rockpng".
                    if (assetName.Contains("."))
                    {
                        assetName = assetName.Replace(".", string.Empty);
                    }

                    // The bundle name is the lowercased reference name plus "pack", so "Stone"
                    // becomes "stonepack".
                    AssetBundles.AssetBundleLoadAssetOperation request = Singleton<AssetBundles.UnityAssetBundleManager>.instance.LoadAssetAsync(data.referenceName.ToLower() + "pack", assetName, typeof(Texture));
                    if (request == null)
                    {
                        // A null request ends the whole coroutine. The remaining sets stay
                        // disabled and islandFlashRenderers is never assigned.
                        yield break;
                    }
                    yield return StartCoroutine(request);
                    tex = request.GetAsset<Texture>();

                    if (string.IsNullOrEmpty(set.shaderPath))
                    {
                        set.shaderPath = defaultShaderPath;
                    }

                    Shader shader;
                    // Shader paths containing "Core" are loaded through Resources. All other paths
                    // use Shader.Find.
                    if (set.shaderPath.Contains("Core"))
                    {
                        shader = Resources.Load(set.shaderPath, typeof(Shader)) as Shader;
                    }
                    else
                    {
                        shader = Shader.Find(set.shaderPath);
                    }

                    Material mat = new Material(shader);
                    mat.name = "Island Runtime Material";

                    // Tintable sets start with a black flash color and join the renderers that
                    // DamageFlash animates.
                    if (set.isTintable)
                    {
                        mat.SetColor(flashColorID, Color.black);
                        flashList.Add(set.renderer);
                    }

                    mat.SetTexture("_MainTex", tex);
                    set.renderer.material = mat;
                }
                foreach (GeoSet set in skins[i].geoSets)
                {
                    set.renderer.enabled = true;
                    set.renderer.material.SetColor(shadowColorID, Color.white);
                    set.renderer.material.SetColor(flashColorID, Color.black);
                }
            }
            // Skins that do not match are hidden, except for a renderer shared with the main set,
            // which stays visible.
            if (skinID != skins[i].skinID)
            {
                foreach (GeoSet set in skins[i].geoSets)
                {
                    if (set.renderer != mainSet.renderer)
                    {
                        set.renderer.enabled = false;
                    }
                }
            }
        }

        islandFlashRenderers = flashList.ToArray();   
    }

    public void DamageFlash()
    {
        if (isFlashing || !canFlash)
        {
            return;
        }
        float duration = 0.15f;
        for (int i = 0; i < islandFlashRenderers.Length; i++)
        {
            // Starts one fade coroutine per collected renderer, all with the same duration.
            StartCoroutine(CoFlash(i, duration));
        }
        // isFlashing is cleared after the same duration, which lets the next DamageFlash go
        // through.
        StartCoroutine(ResetFlashState(duration));
    }

    private IEnumerator ResetFlashState(float delay)
    {
        if (flashWait == null)
        {
            flashWait = new WaitForSeconds(delay);
        }
        yield return flashWait;
        isFlashing = false;
    }

    private IEnumerator CoFlash(int idx, float duration = 0.15f)
    {
        if (islandFlashRenderers.Length <= idx)
        {
            yield break;
        }
        if (islandFlashRenderers[idx] == null)
        {
            yield break;
        }

        islandFlashRenderers[idx].material.SetColor(flashColorID, flashColor);
        float t = 0;
        isFlashing = true;

        // t rises by deltaTime divided by duration. At 60 fps with 0.15 seconds, that is about
        // 0.11 per frame, so the fade takes about 9 frames.
        while (t < 1)
        {
            islandFlashRenderers[idx].material.SetColor(flashColorID, Color.Lerp(flashColor, Color.black, t));
            t += Time.deltaTime / duration;
            yield return null;
        }

        // Sets the color to exactly black, because the last lerp step stops short of t = 1.
        islandFlashRenderers[idx].material.SetColor(flashColorID, Color.black);

        yield break;
    }
}

/// <summary>
/// Serializable so skins can be set up in the Inspector. The skin's skinID is matched against the
/// requested ID, and useable decides whether it loads.
/// </summary>
[System.Serializable]
public class IslandSkin
{
    public string skinName;
    public GeoSet[] geoSets;
    public bool useable;
    public bool isLoaded;
    public int skinID;
}
