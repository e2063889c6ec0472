/*
 * Shows the upgrade for an ancient unit. Show loads the selected titan's 3D model of the unit and
 * fills the labels from the next level's stat data, the current upgrade cost and the token count.
 * The purchase button hands a continuation to PurchaseAction, and RunAnimation plays only when
 * that continuation is invoked. After the animation, the purchase button gives way to the skip
 * button, which closes the popup through Hide. SetUnit assigns _currentUnit asynchronously, while
 * Show sets _ancientUnitSelection; RunAnimation reads both, and Hide destroys the model and clears
 * the selection.
 */
using System;
using UnityEngine;
using static UIMappings;

public class UpgradeAncientPopup : PopupWithCloseButton
{
    /// <summary>
    /// Receives a continuation, and the upgrade animation starts only if the handler calls it, for
    /// example after a purchase succeeds.
    /// </summary>
    private Action<Action> PurchaseAction;

    [SerializeField]
    private UILabel _titleLabel;
    [SerializeField]
    private UILabel _upgradeTitleLabel;
    [SerializeField]
    private UI2DSprite _upgradeIcon;
    [SerializeField]
    private UI2DSprite _ancientIcon;
    [SerializeField]
    private UILabel _upgradeGainLabel;
    [SerializeField]
    private UILabel _upgradeDescriptionLabel;
    [SerializeField]
    private UILabel _upgradeButtonLabel;
    [SerializeField]
    private UILabel _unitNameLabel;
    [SerializeField]
    private UILabel _unitLevelLabel;
    [SerializeField]
    private UILabel _unitTokensLabel;
    [SerializeField]
    private UISprite _unitTokensBar;
    [SerializeField]
    private GameObject _bgHolder;
    [SerializeField]
    private GameObject _unitContainer;
    [SerializeField]
    private UiMeshRenderer _unitMeshrenderer;
    [SerializeField]
    private ParticleSystem _unitEffect;
    [SerializeField]
    private float _waitUntillAnimationStarts;
    [SerializeField]
    protected GameObject _purchaseBtn;
    [SerializeField]
    protected GameObject _skipBtn;
    [SerializeField]
    protected UILabel _skipBtnLabel;
    [SerializeField]
    private UIWidget _tokensBarContainer;
    [SerializeField]
    private float _fadeInSpeed;

    /// <summary>
    /// Model instance parented under _unitContainer, assigned inside SetUnit's asset callback, so
    /// it stays null until the model has loaded.
    /// </summary>
    private ModelInfo _currentUnit;
    private AncientUnitSelection _ancientUnitSelection;

    /// <summary>
    /// Each call adds another click handler to both buttons, so Init is expected to run before Show
    /// and not be repeated.
    /// </summary>
    public override void Init()
    {
        base.Init();
        
        UIController.ScreenManager.UIScreen.CreateModule<Splash>(_bgHolder, "LoadingBackground");

        UIEventListener.Get(_purchaseBtn).onClick += delegate 
        {
            PurchaseAction.SafeInvoke(delegate
            {
                RunAnimation();
            });
        };
        UIEventListener.Get(_skipBtn).onClick += delegate 
        {
            Hide();
        };
    }

    public void Show(AncientUnitSelection ancientUnitSelection,
        Action<Action> purchaseAction = null, 
        Action<Action> hideAction = null, 
        bool scaleIn = false, 
        UIController.OtherPopUpManager.Popup.ModalState modalState = UIController.OtherPopUpManager.Popup.ModalState.ModalBlock)
    {
        base.Show(hideAction, scaleIn, modalState);

        // With no handler given, the continuation runs at once, so a click plays the animation
        // straight away.
        PurchaseAction = purchaseAction ?? delegate(Action done)
        {
            done.SafeInvoke();
        };

        _ancientUnitSelection = ancientUnitSelection;

        // RunAnimation fades these labels and swaps the buttons, so both are reset here for a
        // popup that is shown again.
        _titleLabel.alpha = 1;
        _unitLevelLabel.alpha = 1;
        _upgradeTitleLabel.alpha = 1;
        _tokensBarContainer.alpha = 1;

        _purchaseBtn.SetActive(true);
        _skipBtn.SetActive(false);

        gameObject.transform.localPosition = new Vector3(0, 0, -250);

        TitanAudioManager.GetMainMenuAudio().OnNormalPopupOpen.Play();

        SetUnit(GameManager.instance.PlayerProfile.Model.SelectedTitan.Titan.titanData, ancientUnitSelection.unit.unitData);
        SetStaticText();

        // The title names the level being reached: UpgradeLevel 2 gives 3.
        _titleLabel.text = string.Format(Strings.Get(StringID.UPGRADE_ANCIENT_POPUP_TITLE), ancientUnitSelection.UpgradeLevel + 1);

        UnitLevelData[] nextLvlData = ancientUnitSelection.unit.unitData.GetLevelStatData(ancientUnitSelection.UpgradeLevel + 1);

        // Only the entry at index 1 is used, and with 0 or 1 entries the whole block is skipped,
        // leaving these labels as they were.
        if (nextLvlData.Length > 1)
        {
            UnitLevelData unitUpgradeLevelData = nextLvlData[1];
            DestructibleStatTypeEnumProperties enumProperties = unitUpgradeLevelData.statType.Properties();

            GetIcons(
                enumProperties, 
                ancientUnitSelection.unit.unitData.ID, 
                delegate(Sprite upgradeSprite)
                {
                    _upgradeIcon.sprite2D = upgradeSprite;
                },
                delegate(Sprite ancientSprite)
                {
                    _ancientIcon.sprite2D = ancientSprite;
                }
            );

            // A positive value gets an explicit plus sign, so 5 shows as "+5". A negative value
            // keeps its own minus, and 0 shows as "0".
            _upgradeGainLabel.text = string.Format(enumProperties.localizedGain, ((unitUpgradeLevelData.statValue > 0f) ? "+" : string.Empty) + unitUpgradeLevelData.statValue);
            _upgradeDescriptionLabel.text = enumProperties.localizedDescription;

            // Indexed by the current level, so upgrades[0] describes going from level 0 to level
            // 1. UpgradeLevel must be below the list's count.
            AncientProperties.AncientUpgrade ancientUpgrade = ancientUnitSelection.unit.metaData.upgrades[ancientUnitSelection.UpgradeLevel];

            // The cost shown is the gold entry, or 0 when the cost has no gold key.
            _upgradeButtonLabel.text = (ancientUpgrade.Cost.ContainsKey(GameCurrencyConstants.Gold) ? ancientUpgrade.Cost[GameCurrencyConstants.Gold] : 0).ToString();

            _unitNameLabel.text = ancientUnitSelection.unit.unitData.localizedName;
            _unitLevelLabel.text = ancientUnitSelection.UpgradeLevel.ToString();

            int ancientUpgradeRequest = ancientUpgrade.AncientTokens;
            int ancientTokens = ancientUnitSelection.AncientTokens;

            // Fill ratio: 30 of 50 tokens gives 0.6, 70 of 50 clamps to 1, and a request of 0
            // shows a full bar without dividing by zero.
            _unitTokensBar.rightAnchor.relative = ((ancientUpgradeRequest > 0) ? Mathf.Clamp01((float)ancientTokens / ancientUpgradeRequest) : 1);
            _unitTokensBar.UpdateAnchors();

            _unitTokensLabel.text = ancientTokens + "/" + ancientUpgradeRequest;
        }
    }

    /// <summary>
    /// Three steps run in order: the particle effect, then after _waitUntillAnimationStarts the
    /// attack clip and the title update in parallel, then the button swap and the fade-out of the
    /// details.
    /// </summary>
    private void RunAnimation(Action done = null)
    {
        ActionQueue q = new ActionQueue();
        q.AddAction(delegate(Action done1) 
        {
            // Clearing and stopping before Play restarts the effect cleanly even if a previous run
            // is still emitting.
            _unitEffect.Clear();
            _unitEffect.Stop();
            _unitEffect.Play();

            TitanAudioManager.GetMainMenuAudio().OnAncientUpgrade.Play();

            // The next step waits for the effect's start delay plus its duration.
            this.Delay((_unitEffect.duration + _unitEffect.startDelay), done1);
        });
        q.AddAction(delegate(Action done1)
        {
            this.Delay(_waitUntillAnimationStarts, delegate
            {
                ActionQueue p = new ActionQueue();
                p.AddAction(delegate(Action done2)
                {
                    // Falls back to "attackMelee" for units whose model has no "attack" clip.
                    AnimationClip clip = _currentUnit.animation.GetClip("attack");

                    if (clip == null)
                        clip = _currentUnit.animation.GetClip("attackMelee");

                    _currentUnit.animation.Play(clip.name);

                    this.Delay(clip.length, delegate
                    {
                        _currentUnit.animation.CrossFade("idle", 0.3f);

                        done2();
                    });
                });
                p.AddAction(delegate(Action done2)
                {
                    _titleLabel.text = string.Format(Strings.Get(StringID.UPGRADE_ANCIENT_POPUP_TITLE_UPGRADED), _ancientUnitSelection.UpgradeLevel + 1);
                    // The selection is not changed, so the new level is shown as UpgradeLevel + 1,
                    // read from the value given to Show.
                    _unitLevelLabel.text = (_ancientUnitSelection.UpgradeLevel + 1).ToString();

                    // The progress factor is used directly as alpha, fading the updated title and
                    // level in over _fadeInSpeed.
                    this.Delay(_fadeInSpeed, done2, delegate(float factor)
                    {
                        _titleLabel.alpha = factor;
                        _unitLevelLabel.alpha = factor;
                    });
                });
                p.RunParallel(done1);
            });
        });
        q.AddAction(delegate(Action done1)
        {
            _purchaseBtn.SetActive(false);
            _skipBtn.SetActive(true);

            _skipBtnLabel.text = Strings.Get(StringID.UPGRADE_ANCIENT_POPUP_BUTTON_SKIP_AFTER_ANIMATION);
            _skipBtnLabel.alpha = 1;

            this.Delay(_fadeInSpeed, done1, delegate(float factor)
            {
                // The inverted factor fades the details title and the token bar out while the skip
                // button appears.
                float alpha = 1f - factor;
                _upgradeTitleLabel.alpha = alpha;
                _tokensBarContainer.alpha = alpha;
            });
        });
        q.RunSequentially(delegate { });
    }

    /// <summary>
    /// Starts two independent asset loads whose callbacks can arrive in either order. The upgrade
    /// icon comes from the titan whose ID matches enumProperties.titanId, and the ancient icon is
    /// picked by the unit ID.
    /// </summary>
    private void GetIcons(
        DestructibleStatTypeEnumProperties enumProperties,
        int ancientId,
        Action<Sprite> onUpgradeIconLoaded,
        Action<Sprite> onAncientIconLoaded)
    {
        KAssetManager.GetAssets(delegate(KAssetManager manager)
        {
            manager.GetFilteredIcon(new KAssetManager.IconFilter()
            {
                titanData = GameManager.instance.GameData.Titans.Find(delegate(Titan titan){ return titan.titanData.ID == enumProperties.titanId; }).titanData,
                iconType = enumProperties.iconType
            }, delegate(UIAbstractOrbIconController icons)
            {
                onUpgradeIconLoaded.SafeInvoke(icons.GetSprite(enumProperties.iconIndex));
            });

            manager.GetAncientIconsAsync(delegate(UIOrbIconController unitOrbIconController)
            {
                onAncientIconLoaded.SafeInvoke(unitOrbIconController.GetSprite(ancientId));
            });
        });
    }

    private void SetStaticText()
    {
        _upgradeTitleLabel.text = Strings.Get(StringID.UPGRADE_ANCIENT_POPUP_DETAILS_TITLE);
    }

    private void SetUnit(TitanData titanData, UnitData unitData)
    {
        // The blocker is activated before the load starts and released in the callback, so input
        // stays blocked while the model is fetched.
        KAssetManager.GetAssets(delegate(KAssetManager manager)
        {
            UIController.instance.otherPopupManager.ActivateBlocker();

            manager.GetTitan3dUnitsAsync(titanData, unitData, delegate(ModelInfo modelPrefab)
            {
                // Destroying the earlier model first keeps only one unit under the container
                // across repeated Show calls.
                if (_currentUnit != null)
                {
                    Destroy(_currentUnit.gameObject);
                }
                
                _currentUnit = (NGUITools.AddChild(_unitContainer, modelPrefab.gameObject)).GetComponent<ModelInfo>();
                
                _currentUnit.gameObject.SetActive(true);
                // The copy takes the container's layer, and RefreshRenderers is called afterwards
                // so _unitMeshrenderer picks up the new model's renderers.
                _currentUnit.gameObject.SetLayerRecursively(_unitContainer.layer);

                _currentUnit.animation.Play("idle");
                _unitMeshrenderer.RefreshRenderers();

                UIController.instance.otherPopupManager.ActivateBlocker(false, true, true, null);
            });
        });
    }

    /// <summary>
    /// Stops the upgrade sound in case the popup is closed mid-animation, then plays the close
    /// sound.
    /// </summary>
    public override void Hide()
    {
        if (_currentUnit != null)
        {
            Destroy(_currentUnit.gameObject);
        }

        _ancientUnitSelection = null;

        TitanAudioManager.GetMainMenuAudio().OnAncientUpgrade.Stop();
        TitanAudioManager.GetMainMenuAudio().OnNormalPopupClose.Play();

        base.Hide();
    }
}
