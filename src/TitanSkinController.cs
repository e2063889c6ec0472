/*
 * Applies a titan's skin at runtime. For the chosen skin it loads each part's texture from the
 * titan's asset bundle, builds a new material with the configured or default shader, and shows
 * those parts while hiding all others. It also animates the _FlashColor and _ShadowColor shader
 * properties on the active skin's tintable parts for colour flashes. isInited becomes true once a
 * skin is applied, and the callback given to ActivateSkin runs afterwards; TitanController
 * continues its setup from that callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using UnityEngine;

public class TitanSkinController : MonoBehaviour
{
	/// <summary>
	/// Default shader name used for any GeoSet whose shaderPath is empty.
	/// </summary>
	private const string shaderPath = "Titan UI/ColorMultiply";

	public TitanSkin[] skins;

	private TitanSkin activeSkin;

	private int currentSkin;

	private bool isDoingVFXFlash;

	[SerializeField]
	private AnimationCurve manaFlashCurve;

	[SerializeField]
	private float manaVFXFlashDuration = 2f;

	[SerializeField]
	private Color manaFlashColor = Color.white;

	private TitanController titanController;

	[SerializeField]
	private int defaultTitanID;

	[SerializeField]
	private Animator skinChangeVFXAnim;

	[SerializeField]
	private AnimationCurve skinChangeFlashCurve;

	[SerializeField]
	private ParticleSystem skinchangeParticles;

	private List<TitanSkin> tempSkinList;

	private int flashColorID;

	private int shadowColorID;

	private string titanName;

	public bool isInited { get; private set; }

	private void Awake()
	{
		if (skins.Length > 0)
		{
			base.GetComponentInChildren<SkinnedMeshRenderer>().material = null;
			UnityEngine.Object.Destroy(base.GetComponentInChildren<SkinnedMeshRenderer>().material);
		}
		flashColorID = Shader.PropertyToID("_FlashColor");
		shadowColorID = Shader.PropertyToID("_ShadowColor");
	}

	public void Init(TitanController titanController, Action callback)
	{
		// Only the first Init does anything; once a skin has been applied, later calls and their
		// callbacks are ignored.
		if (!isInited)
		{
			this.titanController = titanController;
			ActivateSkin(titanController.mySettings.titanSkinID, callback);
		}
	}

	private void Update()
	{
		// Editor-only shortcut: number keys 1 to 4 switch to skins 0 to 3.
		if (UnityEngine.Application.isEditor)
		{
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				ActivateSkin(0);
			}
			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				ActivateSkin(1);
			}
			if (Input.GetKeyDown(KeyCode.Alpha3))
			{
				ActivateSkin(2);
			}
			if (Input.GetKeyDown(KeyCode.Alpha4))
			{
				ActivateSkin(3);
			}
		}
	}

	public void ActivateSkin(int identifier, Action callback = null, SkinChangeVFXIntensity vfxIntensity = SkinChangeVFXIntensity.None)
	{
		// Identifiers past the end are ignored, and the callback is not invoked.
		if (skins.Length <= identifier)
		{
			return;
		}
		if (activeSkin != null)
		{
			// With a skin already active, choosing it again or choosing one not marked useable
			// reloads nothing, and the callback runs at once.
			if (identifier == currentSkin || !skins[identifier].useable)
			{
				isInited = true;
				callback.SafeInvoke();
			}
			else
			{
				StartCoroutine(SkinLoad(identifier, callback, vfxIntensity));
			}
		}
		else
		{
			StartCoroutine(SkinLoad(identifier, callback, vfxIntensity));
		}
	}

	private void SkinChangeTintColoring()
	{
		float duration = 0.5f;
		for (int i = 0; i < activeSkin.geoSets.Length; i++)
		{
			if (activeSkin.geoSets[i].isTintable)
			{
				activeSkin.geoSets[i].renderer.material.SetColor(flashColorID, Color.white);
				StartCoroutine(DoTitanSelectorFlash(Color.black, duration, skinChangeFlashCurve, activeSkin.geoSets[i].renderer));
			}
		}
	}

	private void SkinChangeParticlesAndAnimation()
	{
		if (skinChangeVFXAnim)
		{
			skinChangeVFXAnim.SetTrigger("impact");
			if (skinchangeParticles)
			{
				skinchangeParticles.Play();
			}
		}
	}

	private IEnumerator SkinLoad(int identifier, Action callback, SkinChangeVFXIntensity vfxIntensity)
	{
		// A negative identifier falls back to the first skin.
		if (identifier < 0)
		{
			identifier = 0;
		}
		if (vfxIntensity == SkinChangeVFXIntensity.FlashColorAndParticles)
		{
			SkinChangeParticlesAndAnimation();
		}
		for (int j = 0; j < skins.Length; j++)
		{
			// Disables every part of every skin, including the first.
			for (int k = skins[j].geoSets.Length - 1; k >= 0; k--)
			{
				skins[j].geoSets[k].renderer.enabled = false;
			}
		}
		for (int i = 0; i < skins.Length; i++)
		{
			// Only the chosen skin is built; every other skin is marked unloaded.
			if (i == identifier)
			{
				GeoSet[] geoSets = skins[i].geoSets;
				foreach (GeoSet set in geoSets)
				{
					set.renderer.enabled = false;
					Texture tex = null;
					int titanID = -1;
					if (titanController == null)
					{
						titanID = defaultTitanID;
					}
					else
					{
						titanID = titanController.mySettings.titanID;
					}
					TitanData data = InterfaceStaticData.GetTitanData(titanID);
					titanName = data.referenceName;
					// Dev titans and reference names containing mor load their textures from the
					// giant bundle instead.
					if (data.isDevTitan || data.referenceName.Contains("mor"))
					{
						titanName = "giant";
					}
					string assetName = set.texturePath;
					// Dots are stripped from the texture path to form the asset name; for example,
					// body.tex becomes bodytex.
					if (assetName.Contains("."))
					{
						assetName = assetName.Replace(".", string.Empty);
					}
					AssetBundleLoadAssetOperation request = Singleton<UnityAssetBundleManager>.instance.LoadAssetAsync(titanName.ToLower() + "pack", assetName, typeof(Texture));
					if (request == null)
					{
						// If no request is returned, the coroutine ends here: renderers stay
						// hidden, isInited is not set and the callback never runs.
						yield break;
					}
					yield return StartCoroutine(request);
					tex = request.GetAsset<Texture>();
					if (string.IsNullOrEmpty(set.shaderPath))
					{
						// The default is written back into the GeoSet, so later loads skip this
						// step.
						set.shaderPath = shaderPath;
					}
					// Paths containing Core are loaded through Resources.Load; all others go
					// through Shader.Find.
					Shader shader = ((!set.shaderPath.Contains("Core")) ? Shader.Find(set.shaderPath) : (Resources.Load(set.shaderPath, typeof(Shader)) as Shader));
					Material material = new Material(shader);
					material.name = "Titan Runtime Material";
					if (set.isTintable)
					{
						material.SetColor(flashColorID, Color.black);
					}
					material.SetTexture("_MainTex", tex);
					set.renderer.material = material;
				}
				geoSets = skins[i].geoSets;
				// Renderers are enabled only after every texture of the skin has loaded, and every
				// part, tintable or not, starts with a white shadow and a black flash.
				foreach (GeoSet set in geoSets)
				{
					set.renderer.enabled = true;
					set.renderer.material.SetColor(shadowColorID, Color.white);
					set.renderer.material.SetColor(flashColorID, Color.black);
				}
				currentSkin = i;
			}
			else
			{
				skins[i].isLoaded = false;
			}
			if (skins[identifier] != null)
			{
				skins[identifier].isLoaded = true;
				activeSkin = skins[identifier];
			}
		}
		if (vfxIntensity == SkinChangeVFXIntensity.FlashColorOnly || vfxIntensity == SkinChangeVFXIntensity.FlashColorAndParticles)
		{
			SkinChangeTintColoring();
		}
		isInited = true;
		yield return null;
		callback.SafeInvoke();
	}

	public void DoManaTintColor()
	{
		// A flash already running blocks new ones; the flag is cleared when a DoAnimatedFlash
		// coroutine finishes.
		if (!isDoingVFXFlash)
		{
			isDoingVFXFlash = true;
			for (int i = 0; i < activeSkin.geoSets.Length; i++)
			{
				if (activeSkin.geoSets[i].isTintable)
				{
					StartCoroutine(DoAnimatedFlash(manaFlashColor, manaVFXFlashDuration, manaFlashCurve, activeSkin.geoSets[i].renderer));
				}
			}
		}
	}

	public void DoCustomFlash(float duration, Color flashColor, AnimationCurve flashCurve, bool doBlackFrameFlash = false)
	{
		if (!isDoingVFXFlash)
		{
			isDoingVFXFlash = true;
			for (int i = 0; i < activeSkin.geoSets.Length; i++)
			{
				if (activeSkin.geoSets[i].isTintable)
				{
					StartCoroutine(DoAnimatedFlash(flashColor, duration, flashCurve, activeSkin.geoSets[i].renderer, doBlackFrameFlash));
				}
			}
		}
	}

	/// <summary>
	/// Sets the shadow colour on tintable parts only, with no animation.
	/// </summary>
	public void SetTintColor(Color color)
	{
		for (int i = 0; i < activeSkin.geoSets.Length; i++)
		{
			if (activeSkin.geoSets[i].isTintable)
			{
				activeSkin.geoSets[i].renderer.material.SetColor(shadowColorID, color);
			}
		}
	}

	/// <summary>
	/// t grows by deltaTime/duration, so the curve is sampled from 0 to 1 over about duration
	/// seconds; at 60 fps, 0.5 s takes 30 frames. The colour blends from white toward the given
	/// colour, and the flash ends at black.
	/// </summary>
	private IEnumerator DoTitanSelectorFlash(Color color, float duration, AnimationCurve curve, Renderer target)
	{
		float t = 0f;
		while (t < 1f)
		{
			float ColorMult = curve.Evaluate(t);
			Color targetColor = Color.Lerp(Color.white, color, ColorMult);
			target.material.SetColor(flashColorID, targetColor);
			t += Time.deltaTime / duration;
			yield return null;
		}
		target.material.SetColor(flashColorID, Color.black);
	}

	private IEnumerator DoAnimatedFlash(Color color, float duration, AnimationCurve curve, Renderer target, bool doBlackFlashFirstFrame = false)
	{
		float t = 0f;
		// When requested, the shadow is black for one frame and returns to white before the flash
		// starts.
		if (doBlackFlashFirstFrame)
		{
			target.material.SetColor(shadowColorID, Color.black);
			yield return null;
			target.material.SetColor(shadowColorID, Color.white);
		}
		while (t < 1f)
		{
			float ColorMult = curve.Evaluate(t);
			// Blends from black toward the flash colour by the curve value; a value of 0.5 gives
			// half of each RGB channel.
			Color targetColor = Color.Lerp(Color.black, color, ColorMult);
			target.material.SetColor(flashColorID, targetColor);
			t += Time.deltaTime / duration;
			yield return null;
		}
		target.material.SetColor(flashColorID, Color.black);
		// Clearing the flag here lets DoManaTintColor and DoCustomFlash start a new flash.
		isDoingVFXFlash = false;
	}
}
