/*
 * Drives the post-match results screen as one long chain of timed animation steps. SetUp resets
 * the widgets and plays the intro. A loss then shows a tip, and every match goes on to the
 * battle-point stars, any multiplier, the MMR, gold and token counters, the results panel
 * expanding, stars flying into the tournament row, the XP bar with its level-ups and the
 * end-of-match popups, before a final tap loads the main menu. Each step hands control to the next
 * through callbacks and ActionQueue sequences. The running step keeps its stopper in
 * CoroutineStopper or CoroutineStopper2 so SkipSequence can cut it short when the player taps
 * through _clickAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Magic;
using static UIMappings;
using static UIMappings.Shared;
using UIModulesShared;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Init has to run before SetUp: it wires the tap button, installs SkipSequence on _clickAction and
/// registers the animation clips that SetUp and the star step play by name.
/// </summary>
public class GameOverScreen : UIController.ScreenManager.UIScreen
{
    /// <summary>
    /// Preview of the rewards for the next level. UpdateLevel fills it with that level's rewards,
    /// or empties it once the normal levels are maxed.
    /// </summary>
    [SerializeField] UIMappings.ListOfGameObjectList _levelUpRewards = new UIMappings.ListOfGameObjectList();
    /// <summary>
    /// Holds the single LevelUpRewardItem showing which level is being worked towards. UpdateLevel
    /// refills it whenever the level display changes.
    /// </summary>
    [SerializeField] UIMappings.ListOfGameObjectList _levelUpModel = new UIMappings.ListOfGameObjectList();
    [SerializeField] TournamentContainerSmall _tournamentContainerSmall;
    [SerializeField] GameObject _closeScreenButton;
    [SerializeField] UILabel _lblTapToContinue;
    [SerializeField] GameObject _mainContainer;
    /// <summary>
    /// Star widgets in slot order. GenerateStarsBasedOnRewards indexes slots 0 to 2 directly, so at
    /// least three must be assigned.
    /// </summary>
    [SerializeField] List<GameOverScreenStars> bpIcons;
    /// <summary>
    /// The subset of bpIcons shown for this match, in the order the stars light up and fly. Every
    /// later star loop is bounded by its Count.
    /// </summary>
    List<GameOverScreenStars> activeBpIcons;
    /// <summary>
    /// Sounds for the first, second and third star, paired with bpIcons by index in Init.
    /// </summary>
    List<AudioClipData> bpClipDatas;
    [SerializeField] UIMappings.ListOfGameObjectList starHolders = new UIMappings.ListOfGameObjectList();
    /// <summary>
    /// These two tweens are shared by the tip, MMR, gold and token steps. The queues run those
    /// steps one after another, so only one step drives them at a time.
    /// </summary>
    [SerializeField] TweenScale coinTweenScale;
    [SerializeField] TweenAlpha coinTweenAlpha;
    [SerializeField] UILabel _winstreakLabel;
    [SerializeField] TweenScale _winstreakTweenScale;
    [SerializeField] TweenAlpha _winstreakTweenAlpha;
    [SerializeField] UILabel _lblGoldEarned;
    [SerializeField] AnimatedNumberLabel _lblGoldEarnedValue;
    [SerializeField] UILabel _lblTokenEarned;
    [SerializeField] AnimatedNumberLabel _lblTokenEarnedValue;
    [SerializeField] UILabel _lblMMREarned;
    [SerializeField] AnimatedNumberLabel _lblMMREarnedValue;
    [SerializeField] GameObject _tokenIcon;
    [SerializeField] GameObject _coinIcon;
    [SerializeField] GameObject _MMRIcon;
    [SerializeField] GameObject _tipHolder;
    [SerializeField] UILabel _tipContent;
    [SerializeField] UI2DSprite _tipIcon;
    [SerializeField] GameObject _doubleUpButton;
    [SerializeField] UILabel _doubleUpButtonLabel;
    [SerializeField] Animation _animation;
    [SerializeField] AnimationClip _gameOverIntro;
    [SerializeField] AnimationClip _gameOverBounce;
    [SerializeField] FancySpinningBackground _fancyBg;
    [SerializeField] TweenTransform containerTween;
    [SerializeField] TweenTransform frameResultTween;
    [SerializeField] UIWidget listHolderWidget;
    [SerializeField] BoxCollider listblocker;
    [SerializeField] GameObject _bannerParent;
    [SerializeField] GameObject _frameResults;
    [SerializeField] UiMeshRenderer rewardMeshrenderer;
    [SerializeField] XpBarScript xpbar;

    /// <summary>
    /// SetUp replaces this with the match's rewards, and the later steps read its Battle and
    /// LevelUp branches.
    /// </summary>
    [SerializeField] Rewards currentRewards = new Rewards();

    /// <summary>
    /// Created by SetUp from the match result. It stays null until then, which Hide checks.
    /// </summary>
    GameOverBanner banner;

    /// <summary>
    /// Identifies the finished match to the server when the player claims the token double-up.
    /// </summary>
    Guid _gameID;

    /// <summary>
    /// SkipSequence ignores taps before this time. Starting at MinValue lets the first tap through.
    /// </summary>
    System.DateTime LastClick = System.DateTime.MinValue;

    /// <summary>
    /// Every tap on the close button and every back press invokes this. Init adds SkipSequence, and
    /// steps that wait for the player add a Continue handler that removes itself on first use, so
    /// that handler runs for one tap only.
    /// </summary>
    Action _clickAction;

    /// <summary>
    /// Set only on a win, and gates the daily challenge popup at the end of CountXp.
    /// </summary>
    bool _showDaily;

    /// <summary>
    /// Stopper of the main-sequence step that is running, or null between steps. Each invocation
    /// must end with the field cleared or replaced by the next stage's stopper, or SkipSequence's
    /// loop would not end.
    /// </summary>
    Action<bool> CoroutineStopper;
    /// <summary>
    /// Same role for the banner text from DisplayWinstreakString, which runs alongside the star and
    /// multiplier steps.
    /// </summary>
    Action<bool> CoroutineStopper2;

    public override void Init()
    {
        // The close button is the screen-wide tap target. It forwards to whatever handlers
        // _clickAction holds at the moment of the tap.
        UIEventListener.Get(_closeScreenButton).onClick += (go) =>
        {
            _clickAction.SafeInvoke();
        };

        _lblTapToContinue.text = Strings.Get(StringID.GAMEOVER_TAP_TO_CONTINUE);
        _lblGoldEarned.text = Strings.Get(StringID.GAME_OVER_SCREEN_GOLD_EARNED);

        // Each clip is added only when the Animation component lacks it, so a repeated Init does
        // not add it twice.
        if (_animation[_gameOverIntro.name] == null)
        {
            _animation.AddClip(_gameOverIntro, _gameOverIntro.name);
        }

        if (_animation[_gameOverBounce.name] == null)
        {
            _animation.AddClip(_gameOverBounce, _gameOverBounce.name);
        }

        bpClipDatas = new List<AudioClipData>
        {
            TitanAudioManager.GetMainMenuAudio().OnCountStar1,
            TitanAudioManager.GetMainMenuAudio().OnCountStar2,
            TitanAudioManager.GetMainMenuAudio().OnCountStar3
        };

        // Pairs sounds with stars by index and stops at the shorter list, so stars past the third
        // get no sound from here.
        for (int i = 0; i < bpClipDatas.Count && i < bpIcons.Count; i++)
        {
            bpIcons[i].audioData = bpClipDatas[i];
        }

        // Starts empty until DisplayWinstreakString writes to it.
        _winstreakLabel.text = string.Empty;
        // Subscribed first, so on any tap SkipSequence runs before any Continue handler that a
        // step adds later.
        _clickAction += SkipSequence;
    }

    /// <summary>
    /// Cuts the running animation short by invoking each stopper with true until its step clears
    /// it. Each stage of a chained step assigns a new stopper as it starts, so one tap can run
    /// through several stages, such as the whole scale-in, hold and scale-out of the winstreak
    /// text. LastClick moves 0.1 s ahead on each pass, so a second call inside that window does
    /// nothing.
    /// </summary>
    void SkipSequence()
    {
        if (LastClick < DateTime.Now)
        { 
            while (CoroutineStopper != null)
            {
                LastClick = DateTime.Now.AddSeconds(0.1f);
                CoroutineStopper.SafeInvoke(true);
            }
            while (CoroutineStopper2 != null)
            {
                LastClick = DateTime.Now.AddSeconds(0.1f);
                CoroutineStopper2.SafeInvoke(true);
            }        
        }
    }

    /// <summary>
    /// Shows text on the winstreak label in chained stages: a 0.2 s wait, a scale-in with alpha
    /// sampled from the tween's progress, a 0.8 s hold, a scale-out with alpha following again,
    /// then the callback. The local stopper always points at the stage in progress and is nulled
    /// before the callback, so the returned action's loop runs through every remaining stage on one
    /// call.
    /// </summary>
    public Action<bool> DisplayWinstreakString(string text, Action callback)
    {
        Action<bool> stopper = null;

        stopper = this.Delay(0.2f, () =>
        {
            _winstreakLabel.text = text;

            stopper = this.Delay(_winstreakTweenScale, true, () =>
            {
                // Pins the alpha at 1 once the scale-in ends, so the label is fully opaque during
                // the hold whatever the last progress sample was.
                _winstreakTweenAlpha.Sample(1,false);

                stopper = this.Delay(0.8f, () =>
                {
                    stopper = this.Delay(_winstreakTweenScale, false, () =>
                    {
                        // Pins the alpha at 0 at the end. Clearing the stopper before the callback
                        // lets the returned loop exit.
                        _winstreakTweenAlpha.Sample(0, false);
                        stopper = null;
                        callback.SafeInvoke();
                    },
                    (f) =>
                    {
                        _winstreakTweenAlpha.Sample(f, false);
                    },
                    false);
                },
                null,
                false);
            },
            (f) => 
            {
                _winstreakTweenAlpha.Sample(f, false); 
            },
            false);
        },
        null,
        false);

        return (b) =>
        {
            while (stopper != null)
            {
                stopper(b);
            }    
        };        
    }

    /// <summary>
    /// Puts every widget back in its pre-reveal state and starts the sequence. All later steps read
    /// the rewards, star list and label values set here.
    /// </summary>
    public void SetUp(GameOverData gameOverData)
    {
        _lblGoldEarned.text = Strings.Get(StringID.GAME_OVER_SCREEN_GOLD_EARNED);
        _lblTokenEarned.text = Strings.Get(StringID.GAME_OVER_SCREEN_TOKENS_EARNED);
        _lblMMREarned.text = Strings.Get(StringID.GAME_OVER_SCREEN_MMR_EARNED);

        TitanAudioManager.GetCoreGameAudio().battleMusic.Stop();
        TitanAudioManager.GetCoreGameAudio().ambience.Stop();

        // Ad caching is enabled only once the tutorial is done. When no video is ready, a new
        // cache attempt starts so the token double-up can be offered later.
        if (GameManager.instance.PlayerProfile.Model.TutorialCompleted)
        {
            ScreenAdsManager.instance.SetAllowCache(true);

            if (!VideoAdsManager.instance.IsVideoAvailable())
            {
                VideoAdsManager.instance.TryCachingVideosAgain();
            }
        }

        _fancyBg.SetBackground("GlowyBackground");

        // Gold and tokens count up from 0. The MMR label starts at the current rating because the
        // MMR step animates from its current Value to that value plus the change.
        _lblGoldEarnedValue.SetLabel(0);
        _lblTokenEarnedValue.SetLabel(0);
        _lblMMREarnedValue.SetLabel(GameManager.instance.PlayerProfile.Model.MatchmakingRating);

        _gameID = gameOverData.GameId;
        currentRewards = gameOverData.Rewards;
        GameManager gm = GameManager.instance;        

        // Hides every star. Only the ones GenerateStarsBasedOnRewards picks are revealed later.
        for (int i = 0; i < bpIcons.Count; i++)
        {
            bpIcons[i].sprite.enabled = false;
            bpIcons[i].multiplier.enabled = false;
            bpIcons[i].gameObject.SetActive(false);
        }        
        
        // A default of all stars, which GenerateStarsBasedOnRewards replaces a few lines down.
        activeBpIcons = new List<GameOverScreenStars>(bpIcons);

        // Shows the player's level and progress from before this match's XP is added.
        UpdateLevel(gm.PlayerProfile.Model.levels);
        xpbar.SetXpbar(gm.GameData.GetCurrentlevelProgress(gm.PlayerProfile.Model.levels));

        _tournamentContainerSmall.UpdateScrollData(gm.PlayerProfile.Model.Tournament);

        // The tournament list stays invisible and blocked from input until the results panel
        // expands and the stars have flown.
        listHolderWidget.alpha = 0;
        listblocker.enabled = true;

        PlayWinOrDefeatSound(gameOverData.GameState);

        // Any result other than Win gets the defeat banner and leaves _showDaily unset.
        if (gameOverData.GameState == PlayerResult.GameStateType.Win)
        {
            banner = UIController.instance.globalModuleManager.CreateGlobalModule<GameOverBanner>(_bannerParent, "VictoryBanner");
            _showDaily = true;
        }
        else
            banner = UIController.instance.globalModuleManager.CreateGlobalModule<GameOverBanner>(_bannerParent, "DefeatBanner");

        // Collapses the container so the intro animation grows it from nothing.
        _animation.transform.localScale = Vector3.zero;
        GenerateStarsBasedOnRewards(currentRewards[Rewards.RewardsListType.Battle]);

        _coinIcon.SetActive(false);
        _tokenIcon.SetActive(false);
        _tipHolder.SetActive(false);
        _MMRIcon.SetActive(false);

        // The intro waits until the banner's titan icon is ready. After the intro clip, a win goes
        // straight to the stars and a loss shows a tip first.
        banner.CreateTitanIcon(GameManager.instance.PlayerProfile.Model.SelectedTitan, () =>
        {
            _fancyBg.Background.PlayParallelForward(0, InGameEvents.TriggerOnGameOverScreenShown);

            _animation.Play();
            TitanAudioManager.GetMainMenuAudio().OnGameOverScaleUp.Play();

            this.Delay(_animation, _gameOverIntro, ()=>
            {
                if (gameOverData.GameState == PlayerResult.GameStateType.Win)
                {
                    TriggerBPStarsAnimation(currentRewards[Rewards.RewardsListType.Battle]);
                }
                else
                {
                    GenerateDefeatTip();
                }
            });
        });    
    }

    /// <summary>
    /// Picks a random gameplay tip, loads its icon and shows it. The tip scales in with alpha
    /// following progress and holds for a second, then waits for a tap to fade out and hand over to
    /// the star step, which also runs after a loss with whatever stars the rewards give.
    /// </summary>
    void GenerateDefeatTip()
    {
        UIMappings.KAssetManager.GetAssets((manager) =>
        {
            // Random.Range with int arguments excludes the upper bound, so any index from 0 to
            // Count-1 can come up.
            GameplayTips tip = GameManager.instance.GameData.GameTips[UnityEngine.Random.Range(0, GameManager.instance.GameData.GameTips.Count)];

            // The tip's titan is found by ID among the game's titans to pick the icon set, and
            // iconIndex then selects the sprite.
            manager.GetFilteredIcon(new KAssetManager.IconFilter()
            {
                titanData = GameManager.instance.GameData.Titans.Find(i => i.titanData.ID == tip.titanId).titanData,
                iconType = tip.iconType
            }, (icon) =>
            {
                _tipIcon.sprite2D = icon.GetSprite(tip.iconIndex);
                _tipContent.text = tip.LocalizedTip;
                _tipHolder.SetActive(true);

                CoroutineStopper = this.Delay(coinTweenScale, true, () =>
                {
                    coinTweenAlpha.Sample(1,false);

                    CoroutineStopper = this.Delay(1, ()=>
                    {
                        // Cleared before the tap handler is armed, so a skip loop ends here
                        // instead of waiting on the player.
                        CoroutineStopper = null;

                        this.Delay(Time.deltaTime, () =>
                        {
                            Action Continue = null;

                            // Removes itself first, so a later tap cannot start the fade-out
                            // again.
                            Continue = () =>
                            {
                                _clickAction -= Continue;

                                CoroutineStopper = this.Delay(coinTweenAlpha, false, () =>
                                {
                                    _tipHolder.SetActive(false);
                                    CoroutineStopper = null;

                                    // The star step starts one frame after the stopper is cleared.
                                    // This is the same hand-off used between all steps.
                                    this.Delay(Time.deltaTime, ()=>
                                    {
                                        TriggerBPStarsAnimation(currentRewards[Rewards.RewardsListType.Battle]);
                                    });
                                });
                            };

                            _clickAction += Continue;
                        });
                    });
                },
                (f)=>
                {
                    coinTweenAlpha.Sample(f, false);
                });
            });
        });
    }

    /// <summary>
    /// Chooses which star slots appear from the battle-point amount. An amount of 0 or 1 shows only
    /// the middle slot, 2 shows the two outer slots, and 3 or more shows every slot. With 0 the
    /// middle star is placed but never lit, because TriggerBPStarsAnimation lights only Amount
    /// stars.
    /// </summary>
    void GenerateStarsBasedOnRewards(RewardBranch rewards)
    {
        switch (rewards.BattlePointRewardItem.Amount)
        {
            case 0:
                activeBpIcons = new List<GameOverScreenStars>()
                {
                    bpIcons[1]
                };
                break;
            case 1:
                activeBpIcons = new List<GameOverScreenStars>()
                {
                    bpIcons[1]
                };
                break;
            case 2:
                activeBpIcons = new List<GameOverScreenStars>()
                {
                    bpIcons[0],
                    bpIcons[2]
                };
                break;
            default:
                activeBpIcons = new List<GameOverScreenStars>(bpIcons);
                break;
        }

        starHolders.Populate(activeBpIcons);
    }

    /// <summary>
    /// After 0.3 s, lights the first min(Amount, active count) stars one after another. When more
    /// than one star was earned, it shows the winstreak text alongside. Both branches go into one
    /// queue run in parallel, and its completion starts the multiplier step.
    /// </summary>
    void TriggerBPStarsAnimation(RewardBranch rewards)
    {
        this.Delay(0.3f, () =>
        {
            ActionQueue queue = new ActionQueue();

            for (int i = 0; i < rewards.BattlePointRewardItem.Amount && i < activeBpIcons.Count; i++)
            {
                // Copied per iteration so each queued closure keeps its own index.
                int starSequence = i;

                queue.AddAction((action) =>
                {
                    activeBpIcons[starSequence].sprite.enabled = true;

                    // For every star but the last, the next star is started after the bounce
                    // length plus 0.2 s, overlapping this star's animation, sound and bounce. For
                    // example, a 0.5 s bounce starts the next star 0.7 s after this one lights.
                    // The last star waits for its animation and the full bounce before finishing
                    // the queue.
                    if(starSequence < rewards.BattlePointRewardItem.Amount - 1 && starSequence < activeBpIcons.Count - 1)
                    {
                        Action<bool> stop1st = null;

                        stop1st = this.Delay(activeBpIcons[starSequence].gameOverAnimation, activeBpIcons[starSequence].gameOverAnimation.clip, () =>
                        {
                            activeBpIcons[starSequence].audioData.Play();
                            stop1st = this.Delay(_animation, _gameOverBounce, ()=>
                            {
                                stop1st = null;
                            });
                        });
                        Action<bool> stop2nd = this.Delay(_gameOverBounce.length + 0.2f, action);

                        // Combined stopper: it clears itself, skips through this star's animation
                        // and bounce stages, then forces the timer that advances to the next star.
                        CoroutineStopper = (b) =>
                        {
                            CoroutineStopper = null;
                            while (stop1st != null)
                            {
                                stop1st(b);
                            }
                            stop2nd(b);
                        };
                    }
                    else
                    {
                        CoroutineStopper = this.Delay(activeBpIcons[starSequence].gameOverAnimation, activeBpIcons[starSequence].gameOverAnimation.clip, () =>
                        {
                            activeBpIcons[starSequence].audioData.Play();
                            CoroutineStopper = this.Delay(_animation, _gameOverBounce, action);
                        });
                    }
                });
            }

            ActionQueue c = new ActionQueue();

            // The winstreak text appears only when more than one star was earned.
            if (rewards.BattlePointRewardItem.Amount > 1)
            {
                c.AddAction((action) =>
                {
                    CoroutineStopper2 = DisplayWinstreakString(string.Format(Strings.Get(StringID.GAME_OVER_WINSTREAK), GameManager.instance.PlayerProfile.Model.CurrentWinStreak), () =>
                    {
                        CoroutineStopper2 = null;

                        this.Delay(Time.deltaTime, action);
                    });
                });
            }

            c.AddAction((action) =>
            {
                queue.RunSequentially(() =>
                {
                    // Cleared before the next step so a skip loop does not spin on a finished
                    // step.
                    CoroutineStopper = null;

                    this.Delay(Time.deltaTime, action);
                });
            });

            c.RunParallel(() =>
            {
                TriggerMultiplierIfAny(currentRewards[Rewards.RewardsListType.Battle]);
            });
        });
    }

    /// <summary>
    /// Shows a multiplier number on each lit star when the bonus at least doubles the battle
    /// points. The multiplier is (Bonus + Amount) / Amount in integer division and is the same for
    /// every star. Amount 3 with Bonus 3 gives 2, while Amount 2 with Bonus 1 gives 1, so nothing
    /// is shown. The division sits inside the loop, which does not run when Amount is 0.
    /// </summary>
    void TriggerMultiplierIfAny(RewardBranch rewards)
    {
        ActionQueue queue = new ActionQueue();
        ActionQueue c = new ActionQueue();

        for (int i = 0; i < rewards.BattlePointRewardItem.Amount && i < activeBpIcons.Count; i++)
        {
            int starSequence = i;
            int current_multiplier = (rewards.BattlePointRewardItem.Bonus + rewards.BattlePointRewardItem.Amount) / rewards.BattlePointRewardItem.Amount;

            // The text is queued once, on the first star, and plays alongside the multiplier
            // reveals.
            if (current_multiplier >= 2 && starSequence == 0)
            {
                c.AddAction((action) =>
                {
                    CoroutineStopper2 = DisplayWinstreakString(Strings.Get(StringID.GAME_OVER_BP_ACTIVE), () =>
                    {
                        CoroutineStopper2 = null;

                        this.Delay(Time.deltaTime, action);
                    });
                });
            }

            queue.AddAction((action) =>
            {
                if (current_multiplier >= 2)
                {
                    activeBpIcons[starSequence].multiplier.enabled = true;
                    activeBpIcons[starSequence].multiplier.text = current_multiplier.ToString();

                    CoroutineStopper = this.Delay(activeBpIcons[starSequence].multiplier_scale, true, action);
                }
                else
                {
                    // Without a multiplier, the star's action completes at once.
                    action();
                }
                    
            });
        }

        c.AddAction((action) =>
        {
            queue.RunSequentially(() =>
            {
                CoroutineStopper = null;

                this.Delay(Time.deltaTime, action);
            });
        });

        // The reward counters start only after both the text and every multiplier have finished.
        c.RunParallel(() =>
        {
            TriggerUIExpansion(currentRewards[Rewards.RewardsListType.Battle]);
        });
    }

    /// <summary>
    /// Builds one sequential queue that starts with a 0.5 s pause and the expand sound. For each
    /// reward that qualifies (MMR, then gold, then tokens) it adds an icon fade-in, a count-up and
    /// a fade-out. When the queue ends, the results frame expands and the tournament list fades in.
    /// </summary>
    void TriggerUIExpansion(RewardBranch rewards)
    {
        ActionQueue queue = new ActionQueue();

        queue.AddAction((continueCallback) =>
        {
            CoroutineStopper = this.Delay(0.5f, () =>
            {
                TitanAudioManager.GetMainMenuAudio().OnGameOverExpand.Play();
                continueCallback();
            });
        });

        // MMR is shown for any nonzero change, including a loss of rating. Gold and tokens need a
        // positive amount.
        if (rewards.MMRRewardItem.Amount != 0)
        {
            queue.AddAction((continueCallback) =>
            {
                _MMRIcon.SetActive(true);

                // Here coinTweenAlpha sets the timing and coinTweenScale is sampled from its
                // progress, the reverse of the tip step. The scale is pinned at 1 when the fade
                // ends.
                CoroutineStopper = this.Delay(coinTweenAlpha, true, () =>
                {
                    coinTweenScale.Sample(1,false);
                    continueCallback();
                },
                (f) =>
                {
                    coinTweenScale.Sample(f, false);
                });
            });

            queue.AddAction((continueCallback) =>
            {
                // Counts from the label's current value, which SetUp set to the rating before the
                // match. For example, 1500 with +20 animates to 1520.
                CoroutineStopper = _lblMMREarnedValue.SetLabelAnimated(_lblMMREarnedValue.Value + rewards.MMRRewardItem.Amount, () =>
                {
                    CoroutineStopper = null;

                    this.Delay(Time.deltaTime, continueCallback);
                });

            });

            queue.AddAction((continueCallback) =>
            {
                CoroutineStopper = this.Delay(0.5f, () =>
                {
                    CoroutineStopper = this.Delay(coinTweenAlpha, false, () =>
                    {
                        _MMRIcon.SetActive(false);
                        continueCallback();
                    });
                });
            });

        }


        if (rewards.CurrencyRewardItems[GameCurrencyConstants.Gold] > 0)
        {
            queue.AddAction((continueCallback) =>
                {
                    _coinIcon.SetActive(true);

                    CoroutineStopper = this.Delay(coinTweenAlpha, true, () =>
                    {
                        coinTweenScale.Sample(1,false);
                        continueCallback();
                    },
                    (f) =>
                    {
                        coinTweenScale.Sample(f, false);
                    });
                });

            queue.AddAction((continueCallback) =>
                {
                    TitanAudioManager.GetMainMenuAudio().CountUpCoins.Play();

                    // Counts from 0, as set in SetUp, to the gold earned. The counting sound stops
                    // and the end sound plays when the count lands.
                    CoroutineStopper = _lblGoldEarnedValue.SetLabelAnimated(rewards.CurrencyRewardItems[GameCurrencyConstants.Gold], () =>
                        {
                            TitanAudioManager.GetMainMenuAudio().CountUpCoins.Stop();
                            TitanAudioManager.GetMainMenuAudio().CountUpCoinsEnd.Play();
                            CoroutineStopper = null;
                            this.Delay(Time.deltaTime, continueCallback);

                        });
                });            
                
            queue.AddAction((continueCallback) =>
                {
                    CoroutineStopper = this.Delay(0.5f, () =>
                    {
                        CoroutineStopper = this.Delay(coinTweenAlpha, false, () =>
                        {
                            _coinIcon.SetActive(false);
                            continueCallback();
                        });
                    });
                });
        }

        if (rewards.CurrencyRewardItems[GameCurrencyConstants.Token] > 0)
        {
            // Shared by the count-up and the double-up closures, so a doubled reward adds onto the
            // amount already shown.
            int token = 0;

            queue.AddAction((continueCallback) =>
            {
                // The double-up button appears only when the online setting is nonzero and an ad
                // is ready. The same test is repeated below to decide whether to wait for the
                // player.
                _doubleUpButton.SetActive(OnlineSettingsValues.instance.onlineSettings.data.gameOverDoubleUp != 0 && VideoAdsManager.instance.isInitialized && VideoAdsManager.instance.IsVideoAvailable());
                _doubleUpButtonLabel.text = Strings.Get(StringID.DOUBLE_UP_GAME_OVER);
                _tokenIcon.SetActive(true);

                CoroutineStopper = this.Delay(coinTweenAlpha, true, () =>
                {
                    coinTweenScale.Sample(1, false);
                    continueCallback();
                },
                (f) =>
                {
                    coinTweenScale.Sample(f, false);
                });
            });

            queue.AddAction((continueCallback) =>
            {
                TitanAudioManager.GetMainMenuAudio().CountUpTokens.Play();

                token = rewards.CurrencyRewardItems[GameCurrencyConstants.Token];

                CoroutineStopper = _lblTokenEarnedValue.SetLabelAnimated(token, () =>
                {
                    TitanAudioManager.GetMainMenuAudio().CountUpTokens.Stop();
                    TitanAudioManager.GetMainMenuAudio().CountUpTokensEnd.Play();
                    CoroutineStopper = null;
                    this.Delay(Time.deltaTime, continueCallback);

                });
            });

            queue.AddAction((continueCallback) =>
                {
                    Action Continue = null;

                    // Fades the token icon out and moves the queue on. It removes itself from
                    // _clickAction first, so a tap triggers it only once.
                    Continue = () =>
                    {
                        _clickAction -= Continue;
                        CoroutineStopper = this.Delay(0.5f, () =>
                        {
                            CoroutineStopper = this.Delay(coinTweenAlpha, false, () =>
                            {
                                _tokenIcon.SetActive(false);
                                CoroutineStopper = null;
                                this.Delay(Time.deltaTime, continueCallback);
                            });
                        });
                    };

                    // With double-up offered, the queue pauses here until the player taps, which
                    // runs Continue, or presses the double-up button. Otherwise it moves on at
                    // once. The stopper is cleared first so a skip does not spin on this wait.
                    if (OnlineSettingsValues.instance.onlineSettings.data.gameOverDoubleUp != 0 && VideoAdsManager.instance.isInitialized && VideoAdsManager.instance.IsVideoAvailable())
                    {
                        CoroutineStopper = null;
                        this.Delay(Time.deltaTime, () =>
                        {
                            _clickAction += Continue;

                            // Pressing double-up disarms the tap handler and hides the button, so
                            // the player cannot both continue and double.
                            UIEventListener.Get(_doubleUpButton).onClick += (go) =>
                            {
                                _clickAction -= Continue;
                                _doubleUpButton.SetActive(false);

                                // If no video plays, the queue continues without doubling.
                                // Otherwise the blocker stays up until the watched callback, which
                                // clears itself before sending the request.
                                if (VideoAdsManager.instance.PlayVideoIfAvailable())
                                {
                                    UIController.instance.otherPopupManager.ActivateBlocker(true);
                                    VideoAdsManager.instance.OnVideoWatched = () =>
                                    {
                                        VideoAdsManager.instance.OnVideoWatched = null;

                                        Action retry = null;

                                        retry = () =>
                                        {
                                            UIController.instance.otherPopupManager.ActivateBlocker(true);

                                            // Asks the server to double this match's rewards.
                                            // Timeouts and lost connections resend the same
                                            // request, while a failure or an outdated server stops
                                            // the music loops and returns to the main menu.
                                            GameManager.instance.PlayerProfile.DoubleUpGameOverRewards(_gameID, (result, player) =>
                                            {
                                                UIController.instance.otherPopupManager.ActivateBlocker(false);

                                                result.
                                                    ValidateSuccess(() =>
                                                    {
                                                        if (!VideoAdsManager.instance.IsVideoAvailable())
                                                        {
                                                            VideoAdsManager.instance.TryCachingVideosAgain();
                                                        }

                                                        // Adds the token reward again, so 40 already shown
                                                        // becomes 80. The label counts up to that total and
                                                        // the step continues 0.8 s later.
                                                        token += rewards.CurrencyRewardItems[GameCurrencyConstants.Token];

                                                        _lblTokenEarnedValue.SetLabelAnimated(token, () =>
                                                        {
                                                            TitanAudioManager.GetMainMenuAudio().CountUpTokens.Stop();
                                                            TitanAudioManager.GetMainMenuAudio().CountUpTokensEnd.Play();

                                                            this.Delay(0.8f, Continue);
                                                        });
                                                    }).
                                                    ValidateFailure(() =>
                                                    {
                                                        TitanAudioManager.GetMainMenuAudio().OnGameOverVictoryLoop.Stop(0.5f);
                                                        TitanAudioManager.GetMainMenuAudio().OnGameOverDefeatLoop.Stop(0.5f);
                                                        Singleton<TitanConnector>.instance.CleanUp(() => { SceneManager.LoadScene("MainMenu"); });

                                                    }).
                                                    ValidateTimeOut(retry).
                                                    ValidateCouldNotConnect(retry).
                                                    ValidateUpdateTheApp().
                                                    ValidateServerRunningOldVersion(() =>
                                                    {
                                                        TitanAudioManager.GetMainMenuAudio().OnGameOverVictoryLoop.Stop(0.5f);
                                                        TitanAudioManager.GetMainMenuAudio().OnGameOverDefeatLoop.Stop(0.5f);
                                                        Singleton<TitanConnector>.instance.CleanUp(() => { SceneManager.LoadScene("MainMenu"); });
                                                    });


                                            });
                                        };

                                        retry();
                                    };

                                }
                                else
                                {
                                    Continue();
                                }
                            };
                        });
                    }
                    else
                    {
                        Continue();
                    }

                });
        }

        // Runs after every reward. The results frame tweens in with the container sampled from its
        // progress. For the container's duration, the list's alpha follows progress, and one frame
        // after the list is fully visible the stars fly.
        queue.RunSequentially(() =>
        {
            CoroutineStopper = this.Delay(frameResultTween, true, () =>
            {
                containerTween.Sample(1, false);

                CoroutineStopper = this.Delay(containerTween.duration, () =>
                {
                    listHolderWidget.alpha = 1;
                    CoroutineStopper = null;

                    this.Delay(Time.deltaTime, () =>
                    {
                        TriggerMoveStars(currentRewards[Rewards.RewardsListType.Battle]);
                    });
                    
                },
                (f) =>
                {
                    listHolderWidget.alpha = f;
                });
            },
            (f) =>
            {
                containerTween.Sample(f, false);
            });
        });
    }

    /// <summary>
    /// Flies the stars into the player's row of the tournament list, one flight per battle point.
    /// After each landing it adds one point to the profile's tournament entry and refreshes the
    /// row. Each star flies multiplier times, so Amount 2 with Bonus 2 gives multiplier 2 and four
    /// flights. When the player's row is not visible the queue is empty and the step goes straight
    /// to the XP bar.
    /// </summary>
    void TriggerMoveStars(RewardBranch rewards)
    {
        ActionQueue queue = new ActionQueue();

        TournamentCellSmall cell = _tournamentContainerSmall.GetVisiblePlayerCell();

        if (cell != null)
        {
            for (int i = 0; i < rewards.BattlePointRewardItem.Amount && i < activeBpIcons.Count; i++)
            {
                int starSequence = i;
                int current_multiplier = (rewards.BattlePointRewardItem.Bonus + rewards.BattlePointRewardItem.Amount) / rewards.BattlePointRewardItem.Amount;
                GameObject tempStar = null;

                if (current_multiplier > 1)
                {
                    // With a multiplier, a copy of the star stays in place while the original
                    // flies again and again. The copy is destroyed just before that star's last
                    // flight.
                    tempStar = NGUITools.AddChild(activeBpIcons[starSequence].transform.parent.gameObject, activeBpIcons[starSequence].gameObject);
                }

                for (int j = 0; j < current_multiplier; j++)
                {
                    if (j == current_multiplier - 1 && tempStar != null)
                    {
                        queue.AddAction((action) => 
                        {
                            UnityEngine.Object.Destroy(tempStar);
                            action();
                        });
                    }

                    queue.AddAction((action) => 
                    {
                        activeBpIcons[starSequence].multiplier.enabled = false;                        
                        activeBpIcons[starSequence].sprite.enabled = true;                        
                        activeBpIcons[starSequence].tween.to = cell.BpIconTransform;

                        CoroutineStopper = this.Delay(activeBpIcons[starSequence].tween, true, () =>
                        {
                            CoroutineStopper = null;
                            activeBpIcons[starSequence].sprite.enabled = false;
                            activeBpIcons[starSequence].audioData.Play();

                            // The count rises by one per landing, so the row's total climbs as
                            // each star arrives.
                            GameManager.instance.PlayerProfile.Model.Tournament.you.BattlePoints++;
                            cell._tournamentContainer.tournamenPlayer = GameManager.instance.PlayerProfile.Model.Tournament.you;
                            cell.Refresh();

                            action();
                        });
                    });                    
                }
            }
        }

        queue.RunSequentially(() =>
        {
            // Unblocks the tournament list now that its values are final.
            listblocker.enabled = false;
            CoroutineStopper = null;

            this.Delay(Time.deltaTime, () => 
            {
                CountXp(currentRewards);
            });

        });
    }

	/// <summary>
	/// Animates the XP bar through this match's experience, flashing and refreshing the level
	/// preview at each level-up. It then runs the end-of-match popups in order: the level-up
	/// rewards, the paragon unlock and, on a win, the daily challenge. Once they are done, the next
	/// tap leaves through ContinueClick.
	/// </summary>
	private void CountXp(Rewards rewards)
	{
		Dictionary<LocalPlayer.ExperienceType, LevelUpData> currentLevels = new Dictionary<LocalPlayer.ExperienceType, LevelUpData>(LocalPlayer.ExperienceTypes.Length);

		foreach (var experienceType in LocalPlayer.ExperienceTypes)
		{
			// Each profile entry is copied field by field into a new object. The copies are what
			// the level lookups, the progress generation and the later UpdateLevel calls receive.
			LevelUpData currentLevel = GameManager.instance.PlayerProfile.Model.levels[experienceType];
			currentLevels.Add(experienceType, new LevelUpData() { experienceNeeded = currentLevel.experienceNeeded, level = currentLevel.level, rewards = currentLevel.rewards });
		}


		// The level before this match's XP. The celebration below uses it for the level number it
		// shows.
		LevelUpData currentLevelingUp = GameManager.instance.GameData.GetCurrentLevel(currentLevels);
		// Two buckets indexed by each bonus's Key. Bonuses with the same key add up across all
		// experience types, so keys must be 0 or 1.
		List<int> xpRewards = new List<int>() {0,0};

		foreach (var experienceType in LocalPlayer.ExperienceTypes)
		{
			XPRewardItem xpReward = rewards[Rewards.RewardsListType.Battle].XPRewardItems[experienceType];

			foreach (var bonus in xpReward.bonusXps)
			{
				xpRewards[bonus.Key] += bonus.Value;
			}
		}

		List<Vector2> progresses = GameManager.instance.GameData.GenerateLevelUpProgressSequences(currentLevels, xpRewards);

		// Runs at each level-up. It clears the stopper, flashes, refreshes the previews at full
		// white and only then lets the bar continue.
		CoroutineStopper = xpbar.SetXpbarAnimated(currentLevelingUp.level, progresses, (i, continueCallback) =>
		{
            CoroutineStopper = null;

            Flash(0.5f, (fadeout) =>
            {
                UpdateLevel(currentLevels);
                fadeout();
            },
            continueCallback);

        },
        ()=>
        {
            CoroutineStopper = null;
            this.Delay(Time.deltaTime, () =>
            {
                ActionQueue queue = new ActionQueue();

                RewardBranch branchCollect = rewards[Rewards.RewardsListType.LevelUp];

                if (branchCollect.RewardList.Count > 0)
                {
                    queue.AddAction((action) =>
                    {
                        List<RewardItem> mysteryRewards = new List<RewardItem>()
                        {
                            new LevelUpRewardItem
                            {
                                // Shows the next level number, except at int.MaxValue, where
                                // adding one would overflow.
                                Amount = currentLevelingUp.level == int.MaxValue ? currentLevelingUp.level : currentLevelingUp.level + 1,
                                profilePicture = GameManager.instance.SocialManager.GetProfilePicture()
                            }
                        };

                        mysteryRewards.AddRange(branchCollect.RewardList);

                        var mysteryCelebration = UIController.instance.globalModuleManager.CreateGlobalModule<UIModulesShared.MysteryBoxCelebration>(gameObject);

                        mysteryCelebration.Show(() =>
                        {
                                mysteryCelebration.Hide();
                                action();
                        }, mysteryRewards, true);
                    });
                }

                // Shown once: the element is marked as seen, then a flash refreshes the level
                // previews.
                if (GameManager.instance.GameData.HasReachedMaxNormalLevels(currentLevels) && !GameManager.instance.PlayerProfile.Model.TipsSeen.Contains("ParagonLevelsUnlocked"))
                {
                    queue.AddAction((action) =>
                    {
                        GameManager.instance.TutorialManager.MarkTutorialElementAsSeen("ParagonLevelsUnlocked");

                        Flash(0.5f, (fadeout) =>
                        {
                            UpdateLevel(currentLevels);
                            fadeout();
                        },
                        action);
                    });
                }

                // Only after a win, and only when the challenge reward is available.
                if (GameManager.instance.PlayerProfile.Model.DailyChallenge.state == DailyChallenge.DailyChallengeRewardState.Available && _showDaily)
                {
                    queue.AddAction((action) =>
                    {
                        // The popup takes two handlers: a plain claim, and a doubled claim that
                        // first plays an ad.
                        var popup = UIController.instance.otherPopupManager.CreateDailyChallengePopup(GameManager.instance.PlayerProfile.Model.DailyChallenge, (claimAction) =>
                        {
                            claimAction();

                            Action retry = null;

                            retry = () =>
                            {
                                UIController.instance.otherPopupManager.ActivateBlocker(true);

                                GameManager.instance.PlayerProfile.ClaimDailyChallengeReward(false, (result, player) =>
                                {
                                    UIController.instance.otherPopupManager.ActivateBlocker(false);

                                    result.
                                        ValidateSuccess(() =>
                                        {
                                            // The parameter is replaced by the server's rewards,
                                            // so the slide-in shows the DailyChallengeRewards
                                            // branch from the response.
                                            rewards = player.Rewards;
                                            UIController.instance.slideInsManager.CreateDailyChallengeSlideIn(rewards[Rewards.RewardsListType.DailyChallengeRewards]);
                                            action();
                                        }).
                                        ValidateFailure(() =>
                                        {
                                            TitanAudioManager.GetMainMenuAudio().OnGameOverVictoryLoop.Stop(0.5f);
                                            TitanAudioManager.GetMainMenuAudio().OnGameOverDefeatLoop.Stop(0.5f);
                                            Singleton<TitanConnector>.instance.CleanUp(() => { SceneManager.LoadScene("MainMenu"); });

                                        }).
                                        ValidateTimeOut(retry).
                                        ValidateCouldNotConnect(retry).
                                        ValidateUpdateTheApp().
                                        ValidateServerRunningOldVersion(() =>
                                        {
                                            TitanAudioManager.GetMainMenuAudio().OnGameOverVictoryLoop.Stop(0.5f);
                                            TitanAudioManager.GetMainMenuAudio().OnGameOverDefeatLoop.Stop(0.5f);
                                            Singleton<TitanConnector>.instance.CleanUp(() => { SceneManager.LoadScene("MainMenu"); });
                                        });
                                });

                            };

                            retry();

                        }, (claimDoubleAction) =>
                        {
                            claimDoubleAction();

                            Action<bool> retry = null;

                            retry = (doubleUp) =>
                            {
                                UIController.instance.otherPopupManager.ActivateBlocker(true);

                                GameManager.instance.PlayerProfile.ClaimDailyChallengeReward(doubleUp, (result, player) =>
                                {
                                    UIController.instance.otherPopupManager.ActivateBlocker(false);

                                    result.ValidateSuccess(() =>
                                    {
                                        rewards = player.Rewards;
                                        UIController.instance.slideInsManager.CreateDailyChallengeSlideIn(rewards[Rewards.RewardsListType.DailyChallengeRewards]);
                                        action();

                                    }).ValidateFailure(() =>
                                    {
                                        TitanAudioManager.GetMainMenuAudio().OnGameOverVictoryLoop.Stop(0.5f);
                                        TitanAudioManager.GetMainMenuAudio().OnGameOverDefeatLoop.Stop(0.5f);
                                        Singleton<TitanConnector>.instance.CleanUp(() => { SceneManager.LoadScene("MainMenu"); });

                                    }).ValidateTimeOut(() =>
                                    {
                                        retry(doubleUp);
                                    }).ValidateCouldNotConnect(() =>
                                    {
                                        retry(doubleUp);
                                    }).
                                    ValidateUpdateTheApp().
                                    ValidateServerRunningOldVersion(() =>
                                    {
                                        TitanAudioManager.GetMainMenuAudio().OnGameOverVictoryLoop.Stop(0.5f);
                                        TitanAudioManager.GetMainMenuAudio().OnGameOverDefeatLoop.Stop(0.5f);
                                        Singleton<TitanConnector>.instance.CleanUp(() => { SceneManager.LoadScene("MainMenu"); });
                                    });
                                });
                            };


                            // If an ad plays, the doubled claim is sent once the ad has been
                            // watched. If none is available, the normal claim is sent instead.
                            if (VideoAdsManager.instance.PlayVideoIfAvailable())
                            {
                                UIController.instance.otherPopupManager.ActivateBlocker(true);
                                VideoAdsManager.instance.OnVideoWatched = () =>
                                {
                                    VideoAdsManager.instance.OnVideoWatched = null;

                                    retry(true);
                                };
                            }
                            else
                            {
                                retry(false);
                            }
                        });
                    });
                }

                // The final tap is armed only after every popup has finished.
                queue.RunSequentially(() =>
                {
                    _clickAction += ContinueClick;
                });
            });
        });
	}

	/// <summary>
	/// Leaves the screen. It removes itself so a second tap is ignored, stops the result music and
	/// reverses the results frame with the container following its progress. It then fades to black
	/// with a loading text. Inside the fade the UI stack is cleared, and a frame later, scheduled
	/// on GameManager rather than on this screen, the connection is cleaned up before the main menu
	/// loads and the fade is handed to FinishGame.
	/// </summary>
	void ContinueClick()
    {
        _clickAction -= ContinueClick;

        TitanAudioManager.GetMainMenuAudio().OnGameOverVictoryLoop.Stop(0.5f);
        TitanAudioManager.GetMainMenuAudio().OnGameOverDefeatLoop.Stop(0.5f);
        TitanAudioManager.GetMainMenuAudio().OnGameOverScaleDown.Play();

        CoroutineStopper = this.Delay(frameResultTween, false, () =>
        {
            containerTween.Sample(0, false);

            CoroutineStopper = null;
            this.Delay(Time.deltaTime, () =>
            {
                UIController.instance.otherPopupManager.FadeUI(0.5f, (fadeout) =>
                {
                    UIController.instance.ClearStack();

                    GameManager.instance.Delay(Time.deltaTime, () => 
                    {
                        Singleton<TitanConnector>.instance.CleanUp(() => 
                        { 
                            SceneManager.LoadScene("MainMenu");
                            LoadSceneController.instance.FinishGame(fadeout); 
                        });
                    });
                }, Color.black, null, Strings.Get(StringID.FADE_LOADING));
            });

        }, (f) => 
        {
            containerTween.Sample(f, false);
        });
    }

    /// <summary>
    /// Plays the one-shot sound and starts the matching loop. The loops are stopped when the screen
    /// exits or a server call fails. Any result other than Win counts as defeat here.
    /// </summary>
    void PlayWinOrDefeatSound(PlayerResult.GameStateType gameState)
    {
        if (gameState == PlayerResult.GameStateType.Win)
        {
            TitanAudioManager.GetMainMenuAudio().OnGameOverVictory.Play();
            TitanAudioManager.GetMainMenuAudio().OnGameOverVictoryLoop.Play();
        }
        else
        {
            TitanAudioManager.GetMainMenuAudio().OnGameOverDefeat.Play();
            TitanAudioManager.GetMainMenuAudio().OnGameOverDefeatLoop.Play();
        }
    }

    /// <summary>
    /// Refreshes the level model and the next-level reward preview, then the mesh renderer. Once
    /// the normal levels are maxed and the paragon tip is unseen, the model shows one past the last
    /// defined level and the reward list is emptied. Otherwise it shows the next level, held at
    /// int.MaxValue, with that level's rewards.
    /// </summary>
    void UpdateLevel(IDictionary<LocalPlayer.ExperienceType, LevelUpData> levels)
    {
        ActionQueue queue = new ActionQueue();

        if (GameManager.instance.GameData.HasReachedMaxNormalLevels(levels) && !GameManager.instance.PlayerProfile.Model.TipsSeen.Contains("ParagonLevelsUnlocked"))
        {
            queue.AddAction(action =>
            {
                _levelUpModel.PopulateRewards(new List<RewardItem>() { new LevelUpRewardItem() {  Amount = GameManager.instance.GameData.Levels[GameManager.instance.GameData.Levels.Count - 1].level + 1} }, (list) =>
                {
                    action();
                });
            });
            
            queue.AddAction(action =>
            {
                _levelUpRewards.PopulateRewards(new List<RewardItem>(), (list) =>
                {
                    action();
                });
            });

            _levelUpRewards.PopulateRewards(new List<RewardItem>());
        }
        else
        {
            queue.AddAction(action =>
            {
                var currentLevel = GameManager.instance.GameData.GetCurrentLevel(levels).level;
                currentLevel = (currentLevel == int.MaxValue ? currentLevel : currentLevel + 1);

                _levelUpModel.PopulateRewards(new List<RewardItem>() { new LevelUpRewardItem() { Amount = currentLevel } }, (list) =>
                {
                    action();
                });
            });

            queue.AddAction(action =>
            {
                var nextLevel = GameManager.instance.GameData.GetUpperBoundLevel(levels);

                _levelUpRewards.PopulateRewards(nextLevel.rewards, (list) =>
                {
                    // Nudges currency items 50 units right and upgrade items 36 units right. This
                    // relies on the populated list following the order of nextLevel.rewards.
                    for (int i = 0; i < nextLevel.rewards.Count; i++)
                    {
                        if (nextLevel.rewards[i] is CurrencyRewardItem)
                        {
                            list[i].mtrans.localPosition = new Vector3(50, 0, 0);
                        }

                        if (nextLevel.rewards[i] is UpgradeRewardItem)
                        {
                            list[i].mtrans.localPosition = new Vector3(36, 0, 0);
                        }
                    }

                    action();
                });
            });
        }

        // The renderer refresh waits until both previews report that they are populated.
        queue.RunParallel(() =>
        {
            rewardMeshrenderer.RefreshRenderers();
        });
    }

    /// <summary>
    /// Fades _FlashColor from black to white over duration, then calls OnFadeIn with the fade-out
    /// action so the caller can swap content while the screen is fully white. It then fades back to
    /// black over the same duration and calls onFadeOut. With duration 0.5, a flash takes 1 s plus
    /// whatever time OnFadeIn holds. Without OnFadeIn, it fades straight back.
    /// </summary>
    void Flash(float duration, Action<Action> OnFadeIn = null, Action onFadeOut = null)
    {
        this.Delay(duration, () =>
        {
            Action action = () =>
            {
                this.Delay(duration, onFadeOut, (f) => { rewardMeshrenderer.SetColor("_FlashColor", Color.Lerp(Color.black, Color.white, 1 - f)); });
            };

            if (OnFadeIn != null)
            {
                OnFadeIn(action);
            }
            else
            {
                action();
            }
        },
        (f) =>
        {
            rewardMeshrenderer.SetColor("_FlashColor", Color.Lerp(Color.black, Color.white, f));
        });
    }

    /// <summary>
    /// Back is handled like a tap. The screen stays on the stack because false is passed on
    /// whatever was asked, then _clickAction runs its handlers, including SkipSequence. The extra
    /// SkipSequence call does anything only if the first found nothing to skip, which leaves
    /// LastClick unchanged, and a stopper has been set since.
    /// </summary>
    public override void OnBackPressed(bool removeFromStack)
    {
        base.OnBackPressed(false);
        _clickAction.SafeInvoke();

        SkipSequence();
    }

    /// <summary>
    /// Also hides the banner, which is still null if SetUp never ran.
    /// </summary>
    public override void Hide()
    {
        base.Hide();

        if (banner != null)
        {
            banner.Hide();
        }
    }
}
