/*
 * Controls one special-power orb on the game HUD, either a mana bundle or the local titan power.
 * It slides the orb in and out from the screen side it is anchored to. It also runs a cooldown
 * that fills the icon using network time. Once the cooldown ends, the orb becomes draggable. A
 * click or a long enough drag onto a lane hotspot activates the power. The cooldown coroutine, the
 * ready bounce chain and the drag controller's events are state shared by these methods. Callers
 * are expected to call OnGameInit and AnimateIn before CoolDown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;

public class UISpecialOrbController : MonoBehaviour
{
    public enum SpecialOrbType
    {
        None,
        ManaPotion,
        TitanPower,
    }

    [SerializeField]
    SpecialOrbType orbType;

    [SerializeField]
    Image imageIcon;

    [SerializeField]
    Image imageBanner;

    [SerializeField]
    Image imageCoolDownGlow;

    [SerializeField]
    RawImage rawImageGlow;

    [SerializeField]
    RawImage rawImageTwirl;

    [SerializeField]
    Text textName;

    /// <summary>
    /// A near-black colour used for the name whenever the orb is not ready.
    /// </summary>
    Color textInactiveColor = new Color(7.50f/255.0f, 7.50f/255.0f, 7.50f/255.0f);

    [SerializeField]
    Sprite spriteBannerOn;

    [SerializeField]
    Sprite spriteBannerOff;

    [SerializeField]
    CanvasGroup spendTokenCanvas;

    [SerializeField]
    UIChargeTokenManager chargeTokenManager;

    [SerializeField]
    AnimationCurve curve;

    [SerializeField]
    Transform orbTransform;

    UIOrbDragController orbDragController;

    [SerializeField]
    UISpriteAnimationController animationExplosion;

    [SerializeField]
    private ParticleSystem particlesCoolDown;

    [SerializeField]
    float glowSizeOffset;

    [SerializeField]
    UISpendManaTrailEffectController manaTrailFX;

    /// <summary>
    /// Network time at which the current cooldown ends, read every frame by CoCoolDown.
    /// </summary>
    double readyTime;

    /// <summary>
    /// Holds the ready bounce so OnDestroy can destroy it.
    /// </summary>
    GoTweenChain chain;

    Vector2 defaultSpendTokenPosition;

    Coroutine coolDownCoroutine;

    Color textBannerDefaultColor;
    public void ApplyTextSizeParams(TextParams tp)
    {
        this.textName.resizeTextForBestFit = true;
        // Both limits are two points larger than the given TextParams.
        this.textName.resizeTextMinSize = tp.minSize + 2;
        this.textName.resizeTextMaxSize = tp.maxSize + 2;
    }

    public void CoolDown(double readyTime, int count, bool updateChargeTokens)
    {


        // Dragging is turned off before the active check, so even a hidden orb cannot be dragged
        // once a cooldown is requested.
        orbDragController.SetIsDraggable(false);

        if( gameObject.activeSelf == false)
        {
            return;
        }

        // When updateChargeTokens is false, -1 is passed instead of count.
        chargeTokenManager.SetNumberOfChargeTokens(updateChargeTokens ? count : -1, UIChargeTokenManager.ChargeTokenAnimationType.None);
        this.readyTime = readyTime;

        // Only one cooldown coroutine runs at a time. A new readyTime replaces the old loop rather
        // than running beside it.
        if(coolDownCoroutine != null)
        {
            StopCoroutine(coolDownCoroutine);
            coolDownCoroutine = null;
        }

        // With no charges left, the orb shows empty and dim and no cooldown runs.
        if(count == 0)
        {
            imageIcon.fillAmount = 0;
            imageBanner.sprite = spriteBannerOff;
            rawImageTwirl.enabled = rawImageGlow.enabled = false;
        }
        else
        {
            coolDownCoroutine = StartCoroutine(CoCoolDown());
        }

    }

    public void OnGameInit()
    {
        chargeTokenManager.Init(orbType);
        GetComponentInChildren<BendText>().PrepareForRefresh();

        // Only the two orb types set a name. None leaves the text unchanged.
        switch (orbType)
        {
            case SpecialOrbType.ManaPotion:
                textName.text = Strings.Get(StringID.MANA_BUNDLE);
                break;

            case SpecialOrbType.TitanPower:
                textName.text = InterfaceIngame.GetLocalTitanPower().localizedName;
                break;
        }

        imageIcon.fillAmount = 0;
        imageCoolDownGlow.enabled = false;
        imageBanner.sprite = spriteBannerOff;
    }

    public void AnimateIn(bool showChargeAnimation)
    {

        // An AI-controlled local player gets no orb at all. The object is deactivated, which also
        // unhooks its drag events through OnDisable.
        if( PlayerManager.GetLocalPlayer().isAI)
        {
            gameObject.SetActive(false);
            return;
        }

        
        if(orbType == SpecialOrbType.TitanPower)
        {
            imageIcon.sprite = UIOrbPanelController.instance.unitOrbIconController.titanPower;
        }
        // Slides to its anchor from the off-screen spot set in Awake. TimeScaleIndependentUpdate
        // keeps it moving whatever Time.timeScale is.
        Go.to(transform as RectTransform, 0.2f, new GoTweenConfig()
                             .anchoredPosition(Vector2.zero).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate));

        // This tweens the icon to the position it already has, so nothing moves. The tween only
        // makes the icon clickable through EnableClickableAfter after 0.4 s.
        Go.to(imageIcon, 0.4f, new GoTweenConfig()
          .anchoredPosition(imageIcon.rectTransform.anchoredPosition).setUpdateType(GoUpdateType.TimeScaleIndependentUpdate)
            .onComplete(EnableClickableAfter));

        CoreGameAudioManager.instance.Play(TitanAudioManager.GetCoreGameAudio().chargesSlideIn);
        if(orbType == SpecialOrbType.ManaPotion)
        {
            TitanAudioManager.GetCoreGameAudio().specialOrbsSwooshIn.Play();

        }
        chargeTokenManager.AnimateIn(showChargeAnimation);
    }

    void EnableClickableAfter(AbstractGoTween tween)
    {
        imageIcon.raycastTarget = true;
    }

    public void AnimateOut()
    {
        if(coolDownCoroutine != null)
        {
            StopCoroutine(coolDownCoroutine);
        }

        // A partly filled icon means the orb was cooling down or ready. It bursts with the
        // explosion and all cooldown visuals are cleared.
        if (imageIcon.fillAmount > 0)
        {
            animationExplosion.transform.position = orbDragController.transform.position;
            animationExplosion.Play();
            imageIcon.fillAmount = 0;
            particlesCoolDown.Stop();
            imageCoolDownGlow.enabled = false;
            rawImageTwirl.enabled = rawImageGlow.enabled = false;
        }   
        
        // After a 3 s delay it slides 500 units right if anchored at the right edge (anchorMin.x
        // 1), otherwise 500 left, over 1 s.
        Go.to(transform as RectTransform, 1, new GoTweenConfig().vector2Prop("anchoredPosition", Vector3.right * ((transform as RectTransform).anchorMin.x == 1 ? 500 : -500)).setDelay(3));
        chargeTokenManager.AnimateOut();
    }

    void Awake()
    {
        // The drag controller is found here because OnEnable, which runs after Awake, subscribes
        // to its events.
        orbDragController = GetComponentInChildren<UIOrbDragController>();
        (transform as RectTransform).anchoredPosition = Vector3.right * ((transform as RectTransform).anchorMin.x == 1 ? 500 : -500);


        rawImageTwirl.enabled = rawImageGlow.enabled = false;
        imageIcon.fillAmount = 0;
        orbDragController.SetIsDraggable(false);
        // Saved so each spend-token animation restarts from the same place.
        defaultSpendTokenPosition = spendTokenCanvas.GetComponent<RectTransform>().anchoredPosition;

        // The real name colour is kept for when the orb becomes ready. Until then the name uses
        // the inactive colour.
        textBannerDefaultColor = textName.color;
        textName.color = textInactiveColor;
    }

    void Start()
    {
        
    }

    void Update()
    {
        animationExplosion.ManualUpdate();

        // While the orb is dragged over a lane hotspot, lane highlighting is refreshed each frame.
        // The default is all lanes, no player target and no cannons, which the mana bundle always
        // uses.
        if (orbDragController.isDragStarted && orbDragController.currentLaneHotSpot != null)
        {
            PlayerTargetType player = PlayerTargetType.None;
            bool cannons = false;
            bool lanes = true;

            if (orbType == SpecialOrbType.TitanPower)
            {
                // For a titan power, the spell type decides the highlight. A unit spell sets the
                // player target and lights lanes only when it targets all lanes. A cannon spell
                // lights cannons instead of lanes.
                SpellData spell = InterfaceStaticData.GetSpellData(PlayerManager.GetLocalPlayer().titanData.specialPower.orbID);
                if( spell is UnitSpellData)
                {
                    player = (spell as UnitSpellData).playerTarget;
                    lanes = (spell as UnitSpellData).lanes == LaneTargetType.All;
                }

                if( spell is CannonSpellData)
                {
                    lanes = false;
                    cannons = true;
                }
            }

            orbDragController.SetActivateLaneEffect(true, lanes, player, cannons);            
        }

    }

    void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so deactivating and reactivating
        // the orb does not add them twice.
        orbDragController.Click += OnClick;
        orbDragController.EndDrag += OnEndDrag;
    }

    void OnDisable()
    {
        orbDragController.Click -= OnClick;
        orbDragController.EndDrag -= OnEndDrag;
    }

    void OnDestroy()
    {
        if(chain != null)
        {
            chain.destroy();
        }
    }

    void OnClick(PointerEventData eventData)
    {
        Activate();
    }

    void OnEndDrag(PointerEventData eventData)
    {
        // Releasing away from any lane hotspot sends the orb back without activating it.
        if (orbDragController.currentLaneHotSpot == null)
        {
            orbDragController.ResetPosition();
            return;

        }


        // Activates if the pointer ended at least 15% of the canvas width from where it was
        // pressed. It also activates if the drag never went beyond 20% of that width. On a
        // 1000-pixel canvas, a 160-pixel drag activates, while a drag that went past 200 and came
        // back to 100 does not.
        if ( (eventData.position - eventData.pressPosition).magnitude >= UIGameController.instance.GetComponent<Canvas>().pixelRect.width * 0.15f ||
            orbDragController.maxDraggedDistance < UIGameController.instance.GetComponent<Canvas>().pixelRect.width * 0.2f
            )
        {
            Activate();
        }
    }

    IEnumerator CoCoolDown()
    {
        orbDragController.SetIsDraggable(false);

        
        // Waits one frame before the cooldown visuals start.
        yield return null;


        TitanAudioManager.GetCoreGameAudio().specialOrbFill.Play();
        orbDragController.ResetPosition();
       
        textName.color = textInactiveColor;

        imageIcon.color = Color.grey;
        imageBanner.sprite = spriteBannerOff;
        imageCoolDownGlow.enabled = true;

        particlesCoolDown.Play();

        if( CoreGameTutorialController.instance.isTutorial)
        {
            // In a tutorial showing the titan power or mana bundle, the glow and twirl are
            // switched on while the cooldown starts.
            if( CoreGameTutorialController.instance.HasAction(TutorialStoryActionData.TutorialActionType.ShowTitanPower) ||
                CoreGameTutorialController.instance.HasAction(TutorialStoryActionData.TutorialActionType.ShowManaBundle))
            rawImageGlow.enabled = rawImageTwirl.enabled = true;
        }

        while (NetworkSingleTon<TimeManager>.instance.networkTime < readyTime)
        {
            // Fill runs from 0.2 to 1 as the remaining time shrinks against titanPowerCoolDown.
            // With a 30 s cooldown and 15 s left, t is 0.5 and the fill is 0.6. With the full
            // cooldown or more left, the fill stays at 0.2.
            float fillAmount = Mathf.Lerp(0.2f, 1, (float)(1 - (readyTime - NetworkSingleTon<TimeManager>.instance.networkTime) / InterfaceStaticData.gameSettings.titanPowerCoolDown));

            // The glow sits at the top edge of the fill. For an icon 100 high at fill 0.6, that is
            // -50 + 60 = 10 units above centre.
            imageCoolDownGlow.transform.localPosition = Vector3.up * ( imageIcon.rectTransform.sizeDelta.y * -0.5f
                              + imageIcon.rectTransform.sizeDelta.y * fillAmount );

            // The glow width is its height, plus the curve value for this fill times the icon
            // width, minus glowSizeOffset. The particles take their position and x scale from the
            // same fill.
            imageCoolDownGlow.rectTransform.sizeDelta = new Vector2(imageCoolDownGlow.rectTransform.sizeDelta.y  + curve.Evaluate(fillAmount) * imageIcon.rectTransform.sizeDelta.x - glowSizeOffset, 
                                                           imageCoolDownGlow.rectTransform.sizeDelta.y);

            imageIcon.fillAmount = fillAmount;
            particlesCoolDown.transform.localPosition = imageCoolDownGlow.transform.localPosition;

            particlesCoolDown.transform.localScale = new Vector3(curve.Evaluate(fillAmount), 1, 1);
            yield return null;
            rawImageGlow.enabled = rawImageTwirl.enabled = false;
        }

        // Reaching readyTime makes the orb ready. It gets a full bright icon, the on banner and
        // the real name colour.
        particlesCoolDown.Stop();

        textName.color = textBannerDefaultColor;
        imageIcon.color = Color.white;
        imageIcon.fillAmount = 1;
        imageBanner.sprite = spriteBannerOn;
        imageCoolDownGlow.enabled = false;

        // The orb jumps 20 units up in 0.1 s, then bounces back to its rest position over 0.6 s.
        chain = new GoTweenChain();
        chain.append(new GoTween(orbTransform, 0.1f, new GoTweenConfig().localPosition((Vector3.up * 20)).setEaseType(GoEaseType.SineOut)));
        chain.append(new GoTween(orbTransform, 0.6f, new GoTweenConfig().localPosition(Vector3.zero).setEaseType(GoEaseType.BounceOut)));
        chain.play();

        if(orbType == SpecialOrbType.ManaPotion)
        {
            TitanAudioManager.GetCoreGameAudio().manaPotionReady.Play();
        }

        if (orbType == SpecialOrbType.TitanPower)
        {
            TitanAudioManager.GetCoreGameAudio().titanPowerReady.Play();
        }
        rawImageGlow.enabled = rawImageTwirl.enabled = true;
        // Dragging is allowed only from here, at the end of a completed cooldown.
        orbDragController.SetIsDraggable(true);

    }


    void Activate()
    {
        animationExplosion.transform.position = orbDragController.transform.position;
        animationExplosion.Play();
        bool activated = false;

        // The mana bundle always activates. The titan power activates only when InterfaceIngame
        // reports targets. Otherwise a no-targets hint and sound play and the orb goes back.
        switch (orbType)
        {
            case SpecialOrbType.ManaPotion:
                InterfaceIngame.ActivateManaPotion();
                if(manaTrailFX != null)
                {
                    manaTrailFX.Activate();
                }
                activated = true;
                break;
            case SpecialOrbType.TitanPower:
                if(InterfaceIngame.HasTitanPowerTargets())
                {
                     
                    InterfaceIngame.ActivateTitanPower();
                    activated = true;
                }
                else
                {
                    UIHelperTextController.instance.Init(Strings.Get(StringID.INGAME_NO_TARGETS), orbDragController.transform.position);
                    TitanAudioManager.GetCoreGameAudio().noTargets.Play();
                }
                
                break;
        }

        if (activated)
        {
            // Spend token shows outside the tutorial, or in the tutorial unless this orb's type is
            // free there.
            if( (  CoreGameTutorialController.instance.isTutorial && (
                   ( orbType == SpecialOrbType.ManaPotion && !CoreGameTutorialController.instance.data.rules.freeManaBundles) || 
                   ( orbType == SpecialOrbType.TitanPower && !CoreGameTutorialController.instance.data.rules.freeTitanPowers)))
                   ||
                !CoreGameTutorialController.instance.isTutorial)
            {
                // Is not reached for a type whose tutorial rule makes it free.
                StartCoroutine(CoAnimateSpendToken());
            }
            textName.color = textInactiveColor;
        }
        else
        {
            orbDragController.ResetPosition();
        }

    }

    IEnumerator CoAnimateSpendToken()
    {
        // Reset first so a new spend token does not start from where the last one ended.
        spendTokenCanvas.GetComponent<RectTransform>().anchoredPosition = defaultSpendTokenPosition;

        Go.to(spendTokenCanvas, 0.1f, new GoTweenConfig().floatProp("alpha", 1));
        Go.to(spendTokenCanvas.GetComponent<RectTransform>(), 1.2f, new GoTweenConfig().anchoredPosition ( defaultSpendTokenPosition +  Vector2.up * 40).setEaseType(GoEaseType.SineOut));
            

        // The fade-out starts at 0.6 s and lasts 0.6 s, so the token is fully faded just as its
        // 1.2 s rise of 40 units ends.
        yield return new WaitForSeconds(0.6f);
               Go.to(spendTokenCanvas, 0.6f, new GoTweenConfig().floatProp("alpha", 0));

    }

}
