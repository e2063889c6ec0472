/*
 * Runs the 3D door scene for one ancient unit: it loads the unit model behind the door, breaks the
 * chains and door with animations, glows, cracks and sounds, and reacts to purchase results. Start
 * caches the camera rig and hides the cracks and gem glows. Init loads the model asynchronously
 * and sets doneLoading only once the model is placed. ExplodeAndReveal and OnPurchaseComplete use
 * that model, so callers should wait for doneLoading first. Gem glows are shown by sliding their
 * texture offset from -1, where the glow is hidden, to -0.11.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIAncientDoorController : MonoBehaviour
{
    [SerializeField]
    public GameObject unitAnchor;
    [SerializeField]
    private Animator door;
    [SerializeField]
    private Animator chains;
    [SerializeField]
    private Renderer cracksRenderer;
    [SerializeField]
    private Renderer doorGlow;
    [SerializeField]
    private Renderer[] gemStoneGlows;

    [HideInInspector]
    public bool doneLoading = false;

    private ModelInfo ancientUnit;
    [HideInInspector]
    public AncientUnit unit;
    private UIAncientScreenCam cameraController;

    private bool isInited = false;

    void Start()
    {
        cameraController = FindObjectOfType<UIAncientScreenCam>();
        // The cracks start disabled and fully transparent. CoExplodeAndReveal enables them and
        // fades them in.
        cracksRenderer.material.SetFloat("_alpha", 0);
        cracksRenderer.enabled = false;
        ToggleGlows(false);
    }

    private void ToggleGlows(bool toggle)
    {
        for (int i = 0; i < gemStoneGlows.Length; ++i)
        {
            // The offset is reset to -1 on every toggle, so each glow tween starts from the hidden
            // position.
            gemStoneGlows[i].material.mainTextureOffset = new Vector2(-1.0f, 0.0f);
            gemStoneGlows[i].enabled = toggle;
        }
    }

    /// <summary>
    /// isInited makes only the first call do any work. Later calls return at once, even with a
    /// different unit or door state.
    /// </summary>
    public void Init(AncientUnit unit, bool doorOpen)
    {
        if (isInited)
        {
            return;
        }

        isInited = true;

        this.unit = unit;

        // The callback runs after the async load. It parents the model here, copies the anchor's
        // pose, applies the UI shader and scales it by the model's menuScaleFactor.
        UIMappings.KAssetManager.GetAssets(
            assetManager =>
            {
                assetManager.GetTitan3dUnitsAsync(
                    GameManager.instance.PlayerProfile.Model.SelectedTitan.Titan.titanData,
                    unit.unitData,
                    modelPrefab =>
                    {
                        ancientUnit = NGUITools.AddChild(this.gameObject, modelPrefab.gameObject).GetComponent<ModelInfo>();
                        ancientUnit.transform.position = unitAnchor.transform.position;
                        ancientUnit.transform.rotation = unitAnchor.transform.rotation;
                        ancientUnit.InitForUI(Resources.Load("Shaders/UnlitColorMultiplyRimLight") as Shader);
                        // Idle is started by hand only when the clip does not already play on its
                        // own.
                        if (!ancientUnit.animation.playAutomatically)
                        {
                            ancientUnit.animation.Play("idle");
                        }
                        ancientUnit.transform.localScale = Vector3.one * ancientUnit.menuScaleFactor;

                        // With the door open, the unit shows and the door and chains hide. With it
                        // closed, the unit stays hidden until CoExplodeAndReveal shows it.
                        if (doorOpen)
                        {
                            ancientUnit.gameObject.SetActive(true);
                            door.gameObject.SetActive(false);
                            chains.gameObject.SetActive(false);
                        }
                        else
                        {
                            ancientUnit.gameObject.SetActive(false);
                            door.gameObject.SetActive(true);
                            chains.gameObject.SetActive(true);
                        }

                        doneLoading = true;
                    });
            }, null);
    }

    public void ShowSelectionAnimation()
    {
        ToggleGlows(true);

        for (int i = 0; i < gemStoneGlows.Length; ++i)
        {
            // Slides each glow from -1 to -0.11 over 0.8 seconds with an ExpoOut ease.
            Go.to(gemStoneGlows[i].material, 0.8f, new GoTweenConfig().vector2Prop("mainTextureOffset", new Vector2(-0.11f, 0.0f)).setEaseType(GoEaseType.ExpoOut));
        }
    }

    void Update()
    {
    }

    public float ExplodeAndReveal()
    {
        StartCoroutine(CoExplodeAndReveal());
        // The caller gets a fixed 5 at once while the coroutine keeps running. The unit appears
        // about 2.966 seconds in (2.0 + 0.966).
        return 5;
    }
    
    public void TriggerScreenShake()
    {
        cameraController.ImpactShake(0.1f);
    }

    private IEnumerator FlashGemGlow()
    {
        ToggleGlows(true);
        float flashDuration = 0.8f;
        for (int i = 0; i < gemStoneGlows.Length; ++i)
        {
            Go.to(gemStoneGlows[i].material, flashDuration*1.5f, new GoTweenConfig().vector2Prop("mainTextureOffset", new Vector2(-0.11f, 0.0f)).setEaseType(GoEaseType.Linear));
        }
        // Glows slide in linearly over 1.2 seconds (0.8 × 1.5). After that wait, they slide back
        // to -1 over 0.8 seconds.
        yield return new WaitForSeconds(flashDuration * 1.5f);
        for (int i = 0; i < gemStoneGlows.Length; ++i)
        {
            Go.to(gemStoneGlows[i].material, flashDuration, new GoTweenConfig().vector2Prop("mainTextureOffset", new Vector2(-1.0f, 0.0f)).setEaseType(GoEaseType.ExpoOut));
        }
    }

    private IEnumerator CoExplodeAndReveal()
    {
        // The door and chains are re-enabled because an open-door Init hides them.
        door.gameObject.SetActive(true);
        door.enabled = true;
        chains.gameObject.SetActive(true);
        chains.enabled = true;
        cracksRenderer.enabled = true;
        chains.SetTrigger("explode");
        TitanAudioManager.GetMainMenuAudio().ancientScreenChainsUnlock.Play(0.0f);
        Go.to(cracksRenderer.material, 0.4f, new GoTweenConfig().materialFloat(1.0f, "_Alpha", false).setEaseType(GoEaseType.ExpoIn));

        // Timeline: the chains break at 0, the door breaks at 2.0 seconds, and the unit appears
        // 0.966 seconds after that.
        yield return new WaitForSeconds(2.0f);
        TitanAudioManager.GetMainMenuAudio().ancientScreenDoorUnlock.Play(0.0f);
        door.SetTrigger("explode");
        StartCoroutine(FlashGemGlow());

        float timeUntilUnitSpawn = 0.966f;

        yield return new WaitForSeconds(timeUntilUnitSpawn);
        ancientUnit.gameObject.SetActive(true);
        if (!ancientUnit.animation.playAutomatically)
        {
            ancientUnit.animation.Play("idle");
        }
    }

    public void OnPurchaseComplete(bool purchased)
    {
        if(purchased)
        {
            // The attack clip plays at half speed, so it takes twice its length. For a 1.2-second
            // clip, idle is crossfaded back in after 2.4 seconds.
            ancientUnit.animation["attack"].speed = 0.5f;
            ancientUnit.animation.CrossFade("attack", 0.3f);
            StartCoroutine(WaitAndCrossfadeAnimation(ancientUnit.animation,"idle", ancientUnit.animation["attack"].length * 2));
        }
        else if(ancientUnit != null)
        {
            Renderer ancientRenderer = ancientUnit.mesh;
            float shadowGlowValue = 0.33f;
            float dissapearDuration = 0.8f;
            // Dims the unit to a 0.33 grey shadow and fades its intensity and the door glow to 0,
            // all over 0.8 seconds.
            Color shadowColor = new Color(shadowGlowValue, shadowGlowValue, shadowGlowValue, 1.0f);
            Go.to(ancientRenderer.material, dissapearDuration, new GoTweenConfig().materialColor(shadowColor, "_ShadowColor", false).setEaseType(GoEaseType.ExpoOut));
            Go.to(ancientRenderer, dissapearDuration, new GoTweenConfig().materialFloat(0.0f, "_intensity", false));
            Go.to(doorGlow, dissapearDuration, new GoTweenConfig().materialFloat(0.0f, "_Alpha", false));
        }
    }

    private IEnumerator WaitAndCrossfadeAnimation(Animation anim, string clipName, float delay)
    {
        yield return new WaitForSeconds(delay);
        anim.CrossFade(clipName, 0.8f);
    }
}
