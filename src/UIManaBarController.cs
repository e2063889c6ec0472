/*
 * Drives the mana HUD: a colored bar and a translucent trailing bar sized from the player's mana
 * stat, a counter, divider segments, a stone glow, tip particles and a crystal flash. Init builds
 * one divider per point of maximum mana and zeroes both bars; AnimateIn then tweens the bar to a
 * starting value. During an unpaused session, Update derives the target width from the stat plus
 * regeneration. ActivateManaBoost plays a shine sequence whose flag suppresses Update's per-change
 * flash.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// This class is used to control the mana UI.
/// </summary>
public class UIManaBarController : Singleton<UIManaBarController> 
{
    #region Variables

    [SerializeField] private Text textManaCounter;
    [SerializeField] private Image imageManaBar;
    [SerializeField] private Image imageWhiteManaBar; /// Has a 0.5 transparency
    [SerializeField] private Image imageStoneGlow;
    [SerializeField] private Image imageOverexposedCrystal;
    [SerializeField] private Image imageCrystalShine;
    [SerializeField] private Sprite spriteDivider;
    [SerializeField] private Transform counterTransform;
    [SerializeField] private RectTransform rectManaCrystal;
    [SerializeField] private RectTransform rectGlassOverlay;
    [SerializeField] private RectTransform rectCrystalShineRotator;
    [SerializeField] private GameObject glassOverlay;
    [SerializeField] private ParticleSystem crystalParticles;

    /// <summary>
    /// Set only during the shine sequence; while true, Update skips the flash it plays when the
    /// displayed mana changes.
    /// </summary>
    bool isManaBoostActive;
    Color colorManaBar;

    [SerializeField] private Vector2 stoneGlowAdjustment;

     /// <summary>
     /// Full bar size read in Start from the bar's inspector size; x is the width at maximum mana,
     /// y the height every resize keeps.
     /// </summary>
     Vector2 manaProgressBarSize;
     RectTransform particleRect;
     /// <summary>
     /// Width of one divider, and of one mana point, in glass overlay units; set by CreateManaBar.
     /// </summary>
     float segmentWidth;
    #region Private properties

    /// Mana bar particle effect
    [SerializeField] private ParticleSystem particles;
    private PlayerStatsEntity manaStat;
    private int manaValOnText;
    #endregion

    #endregion

    #region Public functions

    /// <summary>
    /// Uses the height Start stored in manaProgressBarSize; both bars start at zero width.
    /// </summary>
    public void Init()
    {
        CreateManaBar();
        textManaCounter.text = "0";
        RectTransform rectTransformWhite = imageWhiteManaBar.rectTransform;
        Vector2 barSize = new Vector2( 0, manaProgressBarSize.y );
        imageManaBar.rectTransform.sizeDelta = barSize;
        rectTransformWhite.sizeDelta = barSize;
    }
    
    
    public void AnimateIn(int manaValue)
    {
        // Coroutines cannot start on an inactive GameObject, so the call is skipped then.
        if (!gameObject.activeInHierarchy)
            return;
        
        StartCoroutine(CoAnimateIn(manaValue));
    }

    
    public void ActivateManaBoost()
    {
        StartCoroutine(CoAnimateShine());
    }

    #endregion

    #region Monobehaviour functions

    void Start()
    {
        manaProgressBarSize = imageManaBar.rectTransform.sizeDelta;
        colorManaBar = imageManaBar.color;
    }
    
    
    void Update()
    {
        if (rectGlassOverlay == null)
        {
            return;
        }
        
        if (GameSceneController.instance.isInSession && !GameSceneController.instance.isPaused)
        {
            manaStat = InterfaceIngame.GetPlayerStat(PlayerStatType.Mana);
            var goal = manaStat.CurrentValue / manaStat.minMaxValue.y;
            // Example: width 300 and maximum 10 give 30 per point; 4 mana gives 120, and half a
            // regen period since lastUpdateTime adds 15, so the target is 135 before the clamp.
            float targetWith = (int)(goal * manaProgressBarSize.x) + ((float)(NetworkSingleTon<TimeManager>.instance.networkTime  - manaStat.lastUpdateTime) / InterfaceStaticData.gameSettings.manaRegenTime) * (manaProgressBarSize.x / manaStat.minMaxValue.y);
            targetWith = Mathf.Min(targetWith, rectGlassOverlay.sizeDelta.x);
            
            // A lower target snaps the colored bar down at once, while a higher one eases toward
            // it by five times deltaTime of the gap per frame.
            imageManaBar.rectTransform.sizeDelta = (int)targetWith < imageManaBar.rectTransform.sizeDelta.x ?  new Vector2(((int)targetWith), manaProgressBarSize.y) :
                new Vector2(Mathf.Lerp(imageManaBar.rectTransform.sizeDelta.x, ((int)targetWith), Time.deltaTime * 5 ), manaProgressBarSize.y);
            // The translucent bar always eases, so after spending it lags behind the colored bar
            // and briefly shows the mana lost.
            imageWhiteManaBar.rectTransform.sizeDelta = new Vector2(Mathf.Lerp(imageWhiteManaBar.rectTransform.sizeDelta.x, (int)targetWith, Time.deltaTime * 5 ), manaProgressBarSize.y);

            // Flashes the crystal half-white and fades it over 0.3 s whenever the value differs
            // from the counter, unless the boost shine owns that image.
            if (!isManaBoostActive && manaValOnText != manaStat.CurrentValue)
            {
                imageOverexposedCrystal.color = new Color(1,1,1,0.5f);
                Go.to(imageOverexposedCrystal, 0.3f, new GoTweenConfig().colorProp("color", new Color(1,1,1,0)));
            }

            textManaCounter.text = manaStat.CurrentValue.ToString();
            manaValOnText = (int)manaStat.CurrentValue;
        }
        
        particleRect.anchoredPosition = new Vector2(imageManaBar.rectTransform.sizeDelta.x + imageManaBar.rectTransform.anchoredPosition.x, 
                                                particleRect.anchoredPosition.y);
        
        // True while the bar is more than one unit short of full width, so particles play while
        // filling and stop once full.
        var isOverfilled = imageManaBar.rectTransform.sizeDelta.x < manaProgressBarSize.x - 1.0f;
        if (isOverfilled && !particles.isPlaying )
        {
            particles.Play();
        }
        else if ( !isOverfilled && particles.isPlaying)
        {
            particles.Stop();
        }

        // Once the bar reaches the overlay's width, the glow eases to fully filled instead of
        // following the formula.
        if (imageManaBar.rectTransform.sizeDelta.x >= rectGlassOverlay.sizeDelta.x - 1)
        {
            imageStoneGlow.fillAmount = Mathf.Lerp(imageStoneGlow.fillAmount, 1, Time.deltaTime * 10);
        }
        else
        {
            var stoneGlowSizeX = imageStoneGlow.rectTransform.sizeDelta.x;
            // Maps bar progress into the glow range between the two adjustment margins: with glow
            // width 200 and adjustment (20, 30), an empty bar gives 0.1 and a full one 0.1 + 0.75
            // = 0.85.
            imageStoneGlow.fillAmount = stoneGlowAdjustment.x / stoneGlowSizeX +
                                        imageManaBar.rectTransform.sizeDelta.x / rectGlassOverlay.sizeDelta.x * 
                                        (1 - (stoneGlowAdjustment.x + stoneGlowAdjustment.y) / stoneGlowSizeX);
        }
     
    }
    
    
    void Awake()
    {
        if (particles != null)
        {
            particleRect = particles.GetComponent<RectTransform>();
        }

        if (imageOverexposedCrystal != null && imageCrystalShine != null)
        {
            imageOverexposedCrystal.color = new Color(1,1,1,0);
            imageCrystalShine.enabled = false;
        }
    }

    #endregion

    #region Private functions.

	void CreateManaBar()
	{
		/// Create dividers
		var maxAmount = (int)PlayerManager.GetLocalPlayer().stats.GetStat(PlayerStatType.Mana).minMaxValue.y;
		// One segment per point of maximum mana; an overlay 300 wide with maximum 10 gives
		// segments 30 wide.
		segmentWidth = rectGlassOverlay.sizeDelta.x / maxAmount;

		for (var i = 0; i < maxAmount; i++)
        {
			Image dmp = NGUITools.AddChild<Image>(glassOverlay);
			dmp.name = "Glass Segment";
			dmp.sprite = spriteDivider;
			dmp.type = Image.Type.Tiled; /// New Unity 4.6 UI behaviour
			dmp.SetNativeSize();
			// Left-center anchor and pivot place each segment i times segmentWidth from the
			// overlay's left edge, tiling it with no gaps.
			dmp.rectTransform.anchorMax = dmp.rectTransform.anchorMin = new Vector2(0, 0.5f);
			dmp.rectTransform.pivot = new Vector2(0, 0.5f);
			dmp.rectTransform.sizeDelta = new Vector2(segmentWidth, dmp.rectTransform.sizeDelta.y);
			dmp.rectTransform.anchoredPosition = Vector2.right * (i * segmentWidth);
			dmp.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		}
	}

    IEnumerator CoAnimateShine()
    {
        if (isManaBoostActive)
        {
            yield break;
        }
        
        yield return new WaitForSeconds(0.5f);
        isManaBoostActive = true;
        
        imageCrystalShine.enabled = true;
        Go.killAllTweensWithTarget(imageOverexposedCrystal);
        imageOverexposedCrystal.color = new Color(1,1,1,0);
        Go.to(imageOverexposedCrystal, 0.1f, new GoTweenConfig().colorProp("color", Color.white));
        imageCrystalShine.color = new Color(1,1,1,0);
        Go.to(imageCrystalShine, 0.2f, new GoTweenConfig().colorProp("color", Color.white));
        
        imageCrystalShine.rectTransform.localScale = Vector3.zero;
        Go.to(imageCrystalShine.rectTransform, 0.4f, new GoTweenConfig().scale(1.0f).setEaseType(GoEaseType.BackOut));
        rectCrystalShineRotator.localRotation = Quaternion.identity;
        Go.to(rectCrystalShineRotator, 1, new GoTweenConfig().localRotation(new Vector3(0,0, 100)));

        imageManaBar.color = Color.white;
        
        crystalParticles.Emit(3);
        // Holds full brightness 0.4 s, then fades flash and shine out and returns the bar to the
        // color captured in Start.
        yield return new WaitForSeconds(0.4f);
        
        Go.to(imageOverexposedCrystal, 0.6f, new GoTweenConfig().colorProp("color", new Color(1,1,1,0)));
        Go.to(imageCrystalShine, 0.6f, new GoTweenConfig().colorProp("color", new Color(1,1,1,0)));
        Go.to(imageManaBar, 0.3f, new GoTweenConfig().colorProp("color", colorManaBar));
        
        // The 0.7 s wait outlasts the 0.6 s fades before the shine is hidden and Update may flash
        // again.
        yield return new WaitForSeconds(0.7f);
        imageCrystalShine.enabled = false;
        isManaBoostActive = false;
    }

    IEnumerator CoAnimateIn(int manaValue)
    {
        TitanAudioManager.GetCoreGameAudio().startManaFillUp.Play();
		float time = 1;
        // Fraction of maximum mana; the tween below widens the bar to that share of full width
        // over one second with SineOut easing.
        var goal = manaValue / PlayerManager.GetLocalPlayer().stats.GetStat(PlayerStatType.Mana).minMaxValue.y;
        Go.to(imageManaBar.rectTransform, time, new GoTweenConfig().vector2Prop("sizeDelta",
                                                                   new Vector2((int)(goal * manaProgressBarSize.x) , manaProgressBarSize.y), false).setEaseType(GoEaseType.SineOut));

        var timeStarted = NetworkSingleTon<TimeManager>.instance.networkTime;

        // Timed with network time, this loop shows whole mana points from the current width, e.g.
        // width 95 with segments 30 wide shows 3.
        while (NetworkSingleTon<TimeManager>.instance.networkTime - timeStarted < time)
        {
            textManaCounter.text = Mathf.FloorToInt(imageManaBar.rectTransform.sizeDelta.x / segmentWidth).ToString();
            yield return null;
        }
    }

    #endregion
}
