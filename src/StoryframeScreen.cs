/*
 * Shows the story screen between tutorial matches: the story text, the current AI titan's model,
 * and a row of titan token cells whose hearts track progress. Show sets up the skip button and the
 * tournament cell, then SetUiForTutorial takes one of three paths: cross out the previous titan
 * and grow the new titan's hearts; after the tutorial, cross out the last titan and open the lock
 * on the tournament cell; or draw a static state. Tip keys built from TITAN_TOKEN_ANIMATED plus a
 * titan ID record finished crosses, and DisableTitanCell uses them to draw those cells as already
 * crossed. The continue button stays hidden while an animation runs, and ButtonClicked picks the
 * next screen.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Magic;

public class StoryframeScreen : UIController.ScreenManager.UIScreen
{
    /// <summary>
    /// Name of the clip played on the _locker Animation after the last titan is crossed. This opens
    /// the lock on the tournament cell.
    /// </summary>
    private const string LOCK_ANIMATION_NAME = "LockOpening02";

    /// <summary>
    /// Prefix joined with a titan ID to form a seen-tip key. Once that key is stored, the cross for
    /// that titan has played and is never animated again.
    /// </summary>
    private const string TITAN_TOKEN_ANIMATED = "Titan_Token_";

    /// <summary>
    /// The cross runs in steps: the left stroke fills over 0.5s, then the right stroke over 0.5s,
    /// then a zero pause, then a 0.3s scale tween. That is about 1.3s before the cell turns grey.
    /// </summary>
    private const float CROSS_DURATION_LEFT = 0.5f;

    private const float CROSS_DURATION_RIGHT = 0.5f;

    private const float SCALE_DURATION = 0.3f;

    private const float DELAY_BETWEEN_CROSS_AND_SCALE = 0.0f;

    /// <summary>
    /// Seconds for the main model to fade from black back to white after a cross. This fade does
    /// not run for the last cross.
    /// </summary>
    private const float COLOR_TITAN_FROM_BLACK_DURATION = 1f;

    private const float START_DELAY = 0.3f;

    private const float HEART_TWEEN_SCALE_DURATION_IN = 0.3f;

    /// <summary>
    /// Seconds over which EnableTitanCell fades the cell shader's _Intensity from 1 down to 0.
    /// </summary>
    private const float DELAY_TO_ENABLE_CELL = 0.5f;

    private const float LOCK_OPENING_DELAY = 0.5f;

    [SerializeField]
    private UILabel _titleLabel;

    [SerializeField]
    private UILabel _bodyLabel;

    [SerializeField]
    private UILabel _statusLabel;

    [SerializeField]
    private GameObject _modelHolder;

    [SerializeField]
    private GameObject _continueButton;

    [SerializeField]
    private GameObject _skipButtonContainer;

    [SerializeField]
    private GameObject _skipButton;

    [SerializeField]
    private GameObject _locker;

    /// <summary>
    /// Cells are filled in the order each new AI titan first appears in tutorialMatches. There must
    /// be at least as many cells as distinct titans, and each cell's titanTokenModels is indexed by
    /// titan ID.
    /// </summary>
    [SerializeField]
    private List<TitanTokenCell> _titanTokenCells = new List<TitanTokenCell>();

    [SerializeField]
    private UiMeshRenderer _meshRenderer;

    [SerializeField]
    private GameObject _bgHolder;

    [SerializeField]
    private UILabelStylesData labelStyleData;

    [SerializeField]
    private GameObject _tournamentCellDisabled;

    [SerializeField]
    private GameObject _tournamentCellEnabled;

    [SerializeField]
    private UILabel _tournamentCellTitleDisabled;

    [SerializeField]
    private UILabel _tournamentCellDescriptionDisabled;

    [SerializeField]
    private UILabel _tournamentCellTitleEnabled;

    [SerializeField]
    private UILabel _tournamentCellDescriptionEnabled;

    /// <summary>
    /// The cross widget starts at double size and the scale tween shrinks it to normal, which gives
    /// a stamp effect.
    /// </summary>
    private readonly Vector3 TWEEN_SCALE_FROM = new Vector3(2f, 2f, 2f);

    private readonly Vector3 TWEEN_SCALE_TO = new Vector3(1f, 1f, 1f);

    public override void Init()
    {
        // Both buttons share one handler, and ButtonClicked tells them apart by the sender.
        UIEventListener.Get(_continueButton).onClick += new UIEventListener.VoidDelegate(ButtonClicked);
        UIEventListener.Get(_skipButton).onClick += new UIEventListener.VoidDelegate(ButtonClicked);

        CreateModule<Splash>(_bgHolder, "LoadingBackground");
    }

    public override void Show(Action callback)
    {
        base.Show(delegate
        {
            // The skip button shows only when the ab_skip_tutorial flag is set and the total
            // matches played is not equal to the number of tutorial matches.
            _skipButtonContainer.SetActive(GameManager.instance.PlayerProfile.Model.abTests["ab_skip_tutorial"] && GameManager.instance.PlayerProfile.Model.TotalMatchesPlayed != InterfaceStaticData.tutorialMatches.Length);

            // Keeps the device screen awake while this screen is up.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            _tournamentCellTitleDisabled.text = _tournamentCellTitleEnabled.text = Strings.Get(StringID.TOURNAMENT_POPUP_TOPCELL_TITLE);
            _tournamentCellDescriptionDisabled.text = _tournamentCellDescriptionEnabled.text = Strings.Get(StringID.STORYFRAME_TOURNAMENT_DESCRIPTION);
            // The tournament cell always starts locked. Only the final-cross path switches it on,
            // after the lock clip ends.
            SetTournamentCellEnabled(false);
            
            SetUiForTutorial();

            callback.SafeInvoke();

            _statusLabel.text = Strings.Get(StringID.STORYFRAME_TAP_TO_CONTINUE);
        });
    }

    private void SetUiForTutorial()
    {
        LocalPlayer player = GameManager.instance.PlayerProfile.Model;

        // For example, with 4 tutorial matches and TutorialMatches = 5, the index is 5 % 4 = 1 and
        // the previous index is 4 % 4 = 0. With TutorialMatches = 0 the previous index is -1, so
        // there is no prior match. A finished tutorial fixes the indexes at 3 and 2.
        int tutorialIndex = player.TutorialCompleted
                        ? InterfaceStaticData.tutorialMatches.Length-1
                        : player.TutorialMatches % InterfaceStaticData.tutorialMatches.Length;

        int previousTutorialMatches = player.TutorialCompleted
                        ? InterfaceStaticData.tutorialMatches.Length-2
                        : player.TutorialMatches - 1 >= 0
                            ? (player.TutorialMatches - 1) % InterfaceStaticData.tutorialMatches.Length
							: -1;

        TutorialMatchData tutorial = InterfaceStaticData.tutorialMatches[tutorialIndex];

        TutorialMatchData tutorialPrier = previousTutorialMatches >= 0 ? InterfaceStaticData.tutorialMatches[previousTutorialMatches] : null;

        TitanAudioManager.GetMainMenuAudio().menuMusic.Stop(1f, 0f);
        TitanAudioManager.GetMainMenuAudio().LoadingMusic.Play(0f);

        // A finished tutorial uses the fixed storyline strings. Otherwise the title and body use
        // the won or lost text of the current match.
        _titleLabel.text = player.TutorialCompleted ? Strings.Get(StringID.STORYLINE_12_TITLE) : player.WonLastGame ? tutorial.localizedTitleWon : tutorial.localizedTitleLost;
        _bodyLabel.text = player.TutorialCompleted ? Strings.Get(StringID.STORYLINE_12_DESCRIPTION) : player.WonLastGame ? tutorial.localizedDescriptionWon : tutorial.localizedDescriptionLost;

        // Finds the game-data titan whose ID matches the current match's AI titan, to build the
        // large model.
        TitanData titanData = GameManager.instance.GameData.Titans.Find(x => x.titanData.ID == tutorial.rules.aiTitan.titanID).titanData;

        CreateTitan(titanData, tutorial.rules.aiSkinID, _modelHolder);

        List<int> titanIDs = new List<int>();

        // i counts distinct titans, so cell i gets the i-th distinct AI titan. A titan that
        // repeats in later matches reuses its first cell.
        var i = 0;
        foreach (TutorialMatchData t in InterfaceStaticData.tutorialMatches)
        {
            var titanId = t.rules.aiTitan.titanID;
            if (!titanIDs.Contains(titanId))
            {
                titanIDs.Add(titanId);

                // Adds that titan's token model as a child of the cell's holder, then refreshes
                // the renderers so it draws.
                NGUITools.AddChild(_titanTokenCells[i].modelHolder, _titanTokenCells[i].titanTokenModels[titanId]);

                _titanTokenCells[i].titanID = titanId;

                _titanTokenCells[i].uiMeshRenderer.RefreshRenderers();

                foreach (var heart in _titanTokenCells[i].tokenHearts)
                {
                    heart.titanID = titanId;
                }

                i++;
            }
        }

        // Flattens the hearts of all cells in cell order. The static branch compares a heart's
        // position in this list with the number of tutorial matches played.
        List<TitanTokenCell.HeartTitanTokenCell> hearts = _titanTokenCells.SelectMany(titanToken => titanToken.tokenHearts).ToList();

        // First branch: the previous match used a different titan and its cross has not played
        // yet. This is the first visit after moving on to a new opponent.
        if (tutorialPrier != null && tutorialPrier.rules.aiTitan.titanID != tutorial.rules.aiTitan.titanID && !player.TipsSeen.Contains(TITAN_TOKEN_ANIMATED + tutorialPrier.rules.aiTitan.titanID))
        {
            // Hidden until the whole animation chain ends, so the player cannot leave
            // mid-sequence.
            _continueButton.SetActive(false);

            TitanTokenCell crossCell = null;
            TitanTokenCell animateHeartInCell = null;

            // Hides every heart first. DisableTitanCell then shows hearts only for titans whose
            // cross was already seen.
            foreach (TitanTokenCell.HeartTitanTokenCell heartCell in hearts)
            {
                heartCell.crossTweenScale.gameObject.SetActive(false);

                heartCell.heartSlot.enabled = heartCell.heartIcon.enabled = false;
            }

            // The previous titan's cell is greyed here like the others, and its tip is not stored
            // yet, so its hearts stay hidden. AnimateTitanCross then resets its strokes and shows
            // its hearts again.
            foreach (TitanTokenCell titanTokenCell in _titanTokenCells)
            {
                if (titanTokenCell.titanID == tutorialPrier.rules.aiTitan.titanID)
                {
                    crossCell = titanTokenCell;
                }

                if (titanTokenCell.titanID == tutorial.rules.aiTitan.titanID)
                {
                    animateHeartInCell = titanTokenCell;
                }
                else
                {
                    DisableTitanCell(titanTokenCell);
                }
            }

            // The tip is stored only once the cross finishes. If the screen is left earlier, the
            // same branch replays next time.
            AnimateTitanCross(crossCell, delegate
            {
                GameManager.instance.PlayerProfile.AddSeenTip(TITAN_TOKEN_ANIMATED + crossCell.titanID);

                // After the cross, the current titan's hearts grow in one at a time. Then the
                // continue button comes back and the cell lights up.
                AnimateInTitanTokenHearts(animateHeartInCell.tokenHearts, delegate
                {
                    _continueButton.SetActive(true);

                    EnableTitanCell(animateHeartInCell);
                });
            });
            return;
        }
        else if (player.TutorialCompleted && !player.TipsSeen.Contains(TITAN_TOKEN_ANIMATED + tutorial.rules.aiTitan.titanID))
        {
            _continueButton.SetActive(false);

            TitanTokenCell crossCell = null;

            foreach (TitanTokenCell.HeartTitanTokenCell heartCell in hearts)
            {
                heartCell.crossTweenScale.gameObject.SetActive(false);
                heartCell.heartSlot.enabled = heartCell.heartIcon.enabled = false;
            }

            foreach (TitanTokenCell titanTokenCell in _titanTokenCells)
            {
                if (titanTokenCell.titanID == tutorial.rules.aiTitan.titanID)
                {
                    crossCell = titanTokenCell;
                }
                else
                {
                    DisableTitanCell(titanTokenCell);
                }
            }

            // Passing true leaves the main model's colour alone and calls back as soon as the
            // scale tween ends, without the black-to-white fade.
            AnimateTitanCross(crossCell, delegate
                {
                    GameManager.instance.PlayerProfile.AddSeenTip(TITAN_TOKEN_ANIMATED + crossCell.titanID);

                    TitanAudioManager.GetMainMenuAudio().StoryframeTournamentLockBreaks.Play();

					Animation tokenAnimation = _locker.GetComponent<Animation>();

					// Waits LOCK_OPENING_DELAY and plays the lock clip. It then polls until the
					// clip stops, and only then enables the tournament cell and brings back the
					// continue button.
					this.Delay(LOCK_OPENING_DELAY, ()=>{
						
                        tokenAnimation.Play(LOCK_ANIMATION_NAME);

                        this.DelayUntilCondition(()=> { return !tokenAnimation.isPlaying; }, ()=>{
                            SetTournamentCellEnabled(true);
                            _continueButton.SetActive(true);
                        });
					});
                }, true);

            return;
        }
        else
        {
            // Default branch with no animation: cells of other titans are greyed, crossed if their
            // tip was seen.
            foreach (TitanTokenCell titanCell in _titanTokenCells.Where(titanCell => titanCell.titanID != tutorial.rules.aiTitan.titanID))
            {
                DisableTitanCell(titanCell);
            }

            for (var j = 0; j < hearts.Count; j++)
            {
                if (hearts[j].titanID == tutorial.rules.aiTitan.titanID)
                {
                    hearts[j].heartSlot.enabled = hearts[j].heartIcon.enabled = true;
                    // Hearts before the played-match count are tinted Disabled and show a cross;
                    // later ones stay plain. For example, with TutorialMatches = 2, hearts 0 and 1
                    // of the current titan are crossed.
                    if (j < player.TutorialMatches)
                    {
                        hearts[j].heartIcon.color = labelStyleData.GetColorAndEffectsStyle("Disabled").ColorTint;
                        hearts[j].crossTweenScale.gameObject.SetActive(true);
                    }
                    else
                    {
                        hearts[j].crossTweenScale.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns the glow on and fades _Intensity to 1 - f through the Delay progress callback, then
    /// sets it to exactly 0 when the delay ends. The tint goes to white and both cross strokes are
    /// cleared.
    /// </summary>
    private void EnableTitanCell(TitanTokenCell cell)
    {
        cell.glowSprite.enabled = true;

        this.Delay(DELAY_TO_ENABLE_CELL, () =>
        {
            cell.uiMeshRenderer.SetFloat("_Intensity", 0f);
        }, (f) =>
        {
            cell.uiMeshRenderer.SetFloat("_Intensity", 1f-f);
        });

        cell.uiMeshRenderer.color = labelStyleData.GetColorAndEffectsStyle("White").ColorTint;

        cell.leftCrosSprite.fillAmount = cell.rightCrossSprite.fillAmount = 0f;
    }

    /// <summary>
    /// Greys a cell: glow off, _Intensity at 1, grey tint. If the cross tip for its titan was seen,
    /// it draws a full-size cross and crossed, tinted hearts; if not, it hides the hearts.
    /// </summary>
    private void DisableTitanCell(TitanTokenCell cell)
    {
        cell.glowSprite.enabled = false;

        cell.uiMeshRenderer.SetFloat("_Intensity", 1f);

        cell.uiMeshRenderer.color = new Color32(122, 122, 122, 255);

        if (GameManager.instance.PlayerProfile.Model.TipsSeen.Contains(TITAN_TOKEN_ANIMATED + cell.titanID))
        {
            cell.rightCrossSprite.fillAmount = cell.leftCrosSprite.fillAmount = 1;
            cell.crossUIWidget.transform.localScale = TWEEN_SCALE_TO;
            foreach (var heart in cell.tokenHearts)
            {
                heart.heartIcon.color = labelStyleData.GetColorAndEffectsStyle("Disabled").ColorTint;
                heart.crossTweenScale.gameObject.SetActive(true);
                heart.heartSlot.enabled = heart.heartIcon.enabled = true;
            }
        }
        else
        {
            foreach (var heart in cell.tokenHearts)
            {
                heart.heartSlot.enabled = heart.heartIcon.enabled = false;
                heart.crossTweenScale.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Continue fades the UI, then pushes the next screen. In order it chooses the tournament
    /// unlock celebration (tutorial done and tip unseen, after clearing the stack), the ancient
    /// units screen, or the lobby, which starts a game.
    /// </summary>
    private void ButtonClicked(GameObject sender)
    {
        if (sender == _continueButton)
        {
            UIController.instance.otherPopupManager.FadeUI(0.5f, (fadeout) => { 
                if (GameManager.instance.PlayerProfile.Model.TutorialCompleted && !GameManager.instance.PlayerProfile.Model.TipsSeen.Contains("TournamentUnlockedCelebration"))
                {
                    TitanAudioManager.GetMainMenuAudio().LoadingMusic.Stop(1f, 0f);
                    UIController.instance.screenManager.ClearStack();
                    // fadeout runs only once the new screen is pushed, so the fade covers the
                    // change of screen.
                    UIController.instance.screenManager.PushScreen<UITournamentUnlockScreenController>((controller) => { fadeout(); });
                }
                else if (GameManager.instance.TutorialManager.FrontScreen_AncinetUnitsAvailable())
                {
                    UIController.instance.screenManager.PushScreen<UIAncientScreenController>((controller) => { fadeout(); });
                }
                else
                {
                    UIController.instance.screenManager.PushScreen<LobbyScreen>((lobby) =>
                    {
                        fadeout();
                        lobby.StartGame(new AncientUnitSelection());
                    });
                }
            });
        }
        else if (sender == _skipButton)
        {
            // Skip asks for confirmation first. The blocker stays up while the server request
            // runs, and success clears a stored PlayerPrefs string and opens the tournament unlock
            // screen.
            UIController.instance.otherPopupManager.CreateConfirmSkipTutorialPopUp((action) =>
            {
                action.Invoke();
                UIController.instance.otherPopupManager.ActivateBlocker();
                // Sets the tutorial step to the full tutorial match count, which marks every
                // tutorial match as done.
                GameManager.instance.PlayerProfile.SetCheatTutorialStep(InterfaceStaticData.tutorialMatches.Length, (result2, ai) =>
                {
                    UIController.instance.otherPopupManager.ActivateBlocker(false);
                    result2.ValidateSuccess(() =>
                    {
                        PlayerPrefs.SetString("unitsButtonNotifcationsShow", string.Empty);

                        UIController.instance.otherPopupManager.FadeUI(0.5f, (fadeout) =>
                        {
                            TitanAudioManager.GetMainMenuAudio().LoadingMusic.Stop(1f, 0f);
                            UIController.instance.ClearStack();
                            UIController.instance.screenManager.PushScreen<UITournamentUnlockScreenController>((controller) => { fadeout(); });
                        });
                    }).ValidateFailure(null).ValidateTimeOut(null).ValidateCouldNotConnect(null).ValidateUpdateTheApp().ValidateServerRunningOldVersion(null);
                });
            });
        }
    }

    /// <summary>
    /// Places the holder using the titan's stored UI position, rotation and scale, with z pushed
    /// 100 further. The model is kept at zero scale until its skin is active, so it never shows
    /// unskinned; then it goes idle and the callback gets it.
    /// </summary>
    private void CreateTitan(TitanData titanData, int skinID, GameObject parent, Action<Titan_Normalized> callback = null)
    {
        parent.transform.localPosition = new Vector3(titanData.statisticsUiPosition.x, titanData.statisticsUiPosition.y, titanData.statisticsUiPosition.z + 100f);
        parent.transform.localRotation = Quaternion.Euler(titanData.statisticsUiRotation);
        parent.transform.localScale = titanData.statisticsUiScale;

        Titan_Normalized.CreateNormalizedTitan(titanData, parent, normalized =>
        {
            normalized.transform.localScale = Vector3.zero;
			normalized.SkinController.ActivateSkin(skinID, () => {
				normalized.transform.localScale = Vector3.one;
				normalized.AnimationController.TriggerAnimationState(TitanState.MenuIdle);
				_meshRenderer.RefreshRenderers();
				callback.SafeInvoke(normalized);
			});
		});
    }

    /// <summary>
    /// Unless this is the last cross, the main model turns black here and fades back to white at
    /// the end. The cell's hearts are shown tinted Disabled with their crosses before the strokes
    /// start.
    /// </summary>
    private void AnimateTitanCross(TitanTokenCell cell, Action callback = null, bool lastTitanCross = false)
    {
		if (!lastTitanCross) {
			_meshRenderer.color = Color.black;
		}

        cell.crossTweenScale.duration = SCALE_DURATION;
        cell.crossTweenScale.from = TWEEN_SCALE_FROM;
        cell.crossTweenScale.to = TWEEN_SCALE_TO;
        cell.leftCrosSprite.fillAmount = cell.rightCrossSprite.fillAmount = 0f;
        cell.crossUIWidget.transform.localScale = TWEEN_SCALE_FROM;

        foreach (var heart in cell.tokenHearts)
        {
            heart.heartIcon.color = labelStyleData.GetColorAndEffectsStyle("Disabled").ColorTint;
            heart.heartIcon.enabled = heart.heartSlot.enabled = true;
            heart.crossTweenScale.gameObject.SetActive(true);
        }

        TitanAudioManager.GetMainMenuAudio().StoryframeTitanTokenCrossed.Play();

        // Nested delays fill the left stroke, then the right, each from the progress value f, then
        // start the scale tween.
        this.Delay(CROSS_DURATION_LEFT, () =>
        {
            this.Delay(CROSS_DURATION_RIGHT, () =>
            {
                this.Delay(DELAY_BETWEEN_CROSS_AND_SCALE, () =>
                {
                    // The handler holds a reference to itself so it can remove itself from the
                    // tween. Without that, it would run again the next time this tween finishes.
                    EventDelegate evdel = null;
                    evdel = new EventDelegate(() =>
                    {
                        TitanAudioManager.GetMainMenuAudio().StoryframeTitanTokenDisabled.Play();
                        cell.crossTweenScale.RemoveOnFinished(evdel);
                        cell.glowSprite.enabled = false;

                        cell.uiMeshRenderer.SetFloat("_Intensity", 1f);

                        cell.uiMeshRenderer.color = new Color32(122, 122, 122, 255);

						// The callback runs only after the model fades back to white, so anything
						// waiting on it starts once the colour is restored.
						if (!lastTitanCross) {
							this.Delay(COLOR_TITAN_FROM_BLACK_DURATION, callback, (f) =>
	                        {
	                            _meshRenderer.color = Color.Lerp(Color.black, Color.white, f);
	                        });
						} else {
							callback.SafeInvoke();
						}
                    });
                    cell.crossTweenScale.AddOnFinished(evdel);
                    cell.crossTweenScale.PlayForward();
                });
            }, (f) =>
            {
                cell.rightCrossSprite.fillAmount = f;
            });
        }, (f) =>
        {
            cell.leftCrosSprite.fillAmount = f;
        });
    }
     
    /// <summary>
    /// Each heart is shown at zero scale, then after START_DELAY grown one after another. Each
    /// tween's finish handler removes itself, moves i on, and starts the next; when i reaches Count
    /// the callback runs. For example, 3 hearts take 0.3 + 3 × 0.3 = 1.2s.
    /// </summary>
    private void AnimateInTitanTokenHearts(List<TitanTokenCell.HeartTitanTokenCell> tokenHearts, Action callback = null)
    {
        foreach (TitanTokenCell.HeartTitanTokenCell heartCell in tokenHearts)
        {
            heartCell.heartIcon.transform.localScale = Vector3.zero;
            heartCell.heartIcon.enabled = heartCell.heartSlot.enabled = true;
        }

        this.Delay(START_DELAY, () =>
        {
            var i = 0;
            System.Action recursive = null;
            recursive = () =>
            {
                // An empty list calls back right after START_DELAY without playing any tween.
                if (i < tokenHearts.Count)
                {
                    EventDelegate evdel = null;
                    evdel = new EventDelegate(() =>
                    {
                        tokenHearts[i].heartTweenScale.RemoveOnFinished(evdel);
                        i++;
                        recursive();
                    });
                    tokenHearts[i].heartTweenScale.duration = HEART_TWEEN_SCALE_DURATION_IN;
                    tokenHearts[i].heartTweenScale.AddOnFinished(evdel);
                    tokenHearts[i].heartTweenScale.from = Vector3.zero;
                    tokenHearts[i].heartTweenScale.to = Vector3.one;
                    tokenHearts[i].heartTweenScale.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
                    tokenHearts[i].heartTweenScale.PlayForward();
                }
                else
                {
                    callback.SafeInvoke();
                }
            };

            TitanAudioManager.GetMainMenuAudio().StoryframeTitanHeartsEnable.Play();

            recursive();
        });
    }

    /// <summary>
    /// Switches the two tournament cell objects together, so exactly one of them is active.
    /// </summary>
    private void SetTournamentCellEnabled(bool enabled)
    {
        _tournamentCellDisabled.SetActive(!enabled);
        _tournamentCellEnabled.SetActive(enabled);
    }
}
