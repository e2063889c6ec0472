/*
 * Runs the pre-match lobby: it shows either the selected titan (first match ever) or a loading tip
 * with a unit model or spell icon, then starts a tutorial, offline AI or online match. StartGame
 * chains server calls (AI info, profile start, optional user reload) into StartLoading, which
 * builds the match settings and picks the match type. Game-over handling is split between two
 * static event handlers that share static fields: TriggerGameOver stores the server's results,
 * ShowGameOver reacts to the in-game event, and whichever call raises the shared counter to 2 or
 * more pushes the game-over screen. DestroyUI resets that counter when the next game starts.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


public class LobbyScreen : UIController.ScreenManager.UIScreen
{
	[SerializeField] private UILabel _tipTitleLabel;
	[SerializeField] private UILabel _tipBodyLabel;

	[SerializeField] private GameObject _unitModelHolder;
	[SerializeField] private UiMeshRenderer _unitMeshrenderer;

	[SerializeField] private GameObject _titanModelHolder;
	[SerializeField] private GameObject _spellModelHolder;

	[SerializeField] private UI2DSprite _spellIcon;

	[SerializeField] private GameObject _island;
	[SerializeField] private GameObject _bg_holder;

	[SerializeField] private UILabel _loadingStatusLabel;

	/// <summary>
	/// Shared counter for the two game-over paths. The success path of TriggerGameOver increments
	/// it, and so does ShowGameOver. The call that brings it to 2 or more builds GameOverData and
	/// pushes a screen. Because it is static, it outlives any one screen instance, and only
	/// DestroyUI sets it back to 0.
	/// </summary>
	private static int _reponseNumber;
	/// <summary>
	/// Set only by TriggerGameOver's success path and read by whichever game-over path runs second,
	/// so ShowGameOver can build its data from it.
	/// </summary>
	private static Rewards _rewards;
	private static Guid _gameId;

	/// <summary>
	/// Starts as Lose, and DestroyUI sets it back to Lose before each new game.
	/// </summary>
	private static PlayerResult.GameStateType gamestate = PlayerResult.GameStateType.Lose;

	public override void Init()
	{
		CreateModule<Splash>(_bg_holder, "LoadingBackground");
	}

	public override void Show(Action callback)
	{
		base.Show(() =>
		{

			// Each handler is removed before it is added. Show may run many times and the handlers
			// are static, so this keeps exactly one subscription per event instead of one more on
			// every Show.
			InGameEvents.ShowGameOverScreen -= ShowGameOver;
			InGameEvents.ShowGameOverScreen += ShowGameOver;
			InGameEvents.OnGameOver -= TriggerGameOver;
			InGameEvents.OnGameOver += TriggerGameOver;

			InGameEvents.OnGameStarted -= DestroyUI;
			InGameEvents.OnGameStarted += DestroyUI;
			InGameEvents.ReturnToMainMenu -= ReturnMainMenu;
			InGameEvents.ReturnToMainMenu += ReturnMainMenu;

			TitanAudioManager.GetMainMenuAudio().menuMusic.Stop
			(
				1,
				0
			);

			// The status text is shown only after the tutorial is completed. During the tutorial
			// the label is blank.
			_loadingStatusLabel.text = GameManager.instance.PlayerProfile.Model.TutorialCompleted
				? Strings.Get(StringID.LOBBY_SCREEN_LOOKING_FOR_OPPONENT_STATUS)
				: string.Empty;

			// Before the first tutorial match, the titan model replaces the tip and island, and
			// the Show callback waits for that model's skin to load.
			if (GameManager.instance.PlayerProfile.Model.TutorialMatches == 0)
			{
				SetFirstMatchText();
				_island.SetActive(false);

				Titan_Normalized.CreateNormalizedTitan
				(
					GameManager.instance.PlayerProfile.Model.SelectedTitan.Titan.titanData,
					_titanModelHolder,
					normalized =>
					{

						normalized.gameObject.SetLayerRecursively(_titanModelHolder.layer);
						var originalScale = normalized.transform.localScale;
						// The titan is kept at zero scale while its skin is applied. The scale is
						// restored in the completion handler, and only then is the Show callback
						// invoked.
						normalized.transform.localScale = Vector3.zero;

						normalized
							.SkinController
							.ActivateSkin
							(
								GameManager.instance
								.PlayerProfile
								.Model
								.SelectedTitan
								.SelectedSkinInfo.skin.skinID,
								() =>
								{
									normalized.transform.localScale = originalScale;
									normalized.AnimationController.TriggerAnimationState(TitanState.Idle);
									callback.SafeInvoke();
								},
								SkinChangeVFXIntensity.None
							);
					}
				);
			}
			else
			{
				_island.SetActive(true);
				// The unit holder is centred using the two UI cameras and turned to face the 3D
				// camera. The tip is then chosen off the main thread, and SetTip invokes the Show
				// callback once its assets are in place.
				_unitModelHolder.transform.CenterOnTransform
				(
					_unitModelHolder.transform,
					UIController.instance.camera3DMid,
					UIController.instance.camera2DBack
				);
				_unitModelHolder.transform.LookAt(UIController.instance.camera3DMid.transform);
				GetTipOrbData(orb =>
				{
					SetTip(orb, callback);
				});
			}
		});
	}

	/// <summary>
	/// Only the OnGameStarted handler is removed here. The other static handlers stay subscribed
	/// after this object is destroyed.
	/// </summary>
	[UsedImplicitly]
	private void OnDestroy()
	{
		InGameEvents.OnGameStarted -= DestroyUI;
	}

	/// <summary>
	/// UI and cameras are re-enabled before the fade. After the fade, one frame's delay passes,
	/// then the connector is cleaned up, and only after that cleanup is the MainMenu scene loaded
	/// and the fade finished.
	/// </summary>
	private static void ReturnMainMenu()
	{
		UIController.instance.gameObject.SetActive(true);
		UIController.instance.SetCamerasActive(true);

		UIController.instance.otherPopupManager.FadeUI
		(
			.5f,
			fadeout =>
			{
				GameManager.instance.Delay
				(
					Time.deltaTime,
					() =>
					{
						Singleton<TitanConnector>.instance.CleanUp(() =>
						{
							SceneManager.LoadScene("MainMenu");
							LoadSceneController.instance.FinishGame(fadeout);
						});
					}
				);
			}
		);
	}

	/// <summary>
	/// retry always holds the attempt to repeat on a timeout or a failed connection. At first that
	/// attempt is FinishGame. On error code 6008 it is replaced by a LoadUser attempt, so a timeout
	/// inside that chain repeats LoadUser rather than FinishGame. Other failures, and an
	/// old-version server, clean up the connector and load MainMenu.
	/// </summary>
	private static void TriggerGameOver(GameResults gameResults)
	{
		Action retry = null;

		retry = () =>
		{
			GameManager.instance.PlayerProfile.FinishGame
			(
				gameResults,
				(result, player) =>
				{

					// Continue logs the battle report, stores the results in the statics, counts
					// one response and, if this is the second, pushes the game-over screen. The
					// same Continue is used after a direct success and after a successful user
					// reload.
					var Continue = (Action) (() =>
					{
						LogStatistics(gameResults);

						_rewards = player.Rewards;
						gamestate = gameResults.local.gameStateType;
						_gameId = gameResults.gameID;
						_reponseNumber++;

						if (_reponseNumber >= 2)
						{
							var gameOverData = new GameOverData()
							{
								GameState = gamestate,
								Rewards = _rewards,
								GameId = _gameId
							};

							// The full GameOverScreen is used only when the tutorial is completed
							// and the "TournamentUnlockedCelebration" tip has been seen. In every
							// other case the tutorial variant is pushed.
							if (GameManager.instance.PlayerProfile.Model.TutorialCompleted &&
							    GameManager.instance.PlayerProfile.Model.TipsSeen.Contains("TournamentUnlockedCelebration"))
							{
								UIController.instance.screenManager.PushScreen<GameOverScreen>(gameOverScreen =>
								{
									gameOverScreen.SetUp(gameOverData);
								});
							}
							else
							{
								UIController.instance.screenManager.PushScreen<GameOverScreen_Tutorial>(gameOverScreen =>
								{
									gameOverScreen.SetUp(gameOverData);
								});
							}
						}
					});

					// The UI object is activated before any result handler runs.
					UIController.instance.gameObject.SetActive(true);

					result.ValidateSuccess(Continue)
						.ValidateFailure(() =>
						{
							if (result.ErrorCode == 6008)
							{
								retry = () =>
								{
									GameManager.instance.PlayerProfile.LoadUser((result3, ai) =>
									{
										result3.ValidateSuccess(Continue)
											.ValidateFailure(() =>
											{
												Singleton<TitanConnector>.instance.CleanUp(() =>
												{
													SceneManager.LoadScene("MainMenu");
												});
											})
											.ValidateTimeOut(retry)
											.ValidateCouldNotConnect(retry)
											.ValidateUpdateTheApp()
											.ValidateServerRunningOldVersion(() =>
											{
												Singleton<TitanConnector>.instance.CleanUp(() =>
												{
													SceneManager.LoadScene("MainMenu");
												});
											});
									});
								};

								retry();
							}
							else
							{
								Singleton<TitanConnector>.instance.CleanUp(() =>
								{
									SceneManager.LoadScene("MainMenu");
								});
							}
						})
						.ValidateTimeOut(retry)
						.ValidateCouldNotConnect(retry)
						.ValidateUpdateTheApp()
						.ValidateServerRunningOldVersion(() =>
						{
							Singleton<TitanConnector>.instance.CleanUp(() =>
							{
								SceneManager.LoadScene("MainMenu");
							});
						});
				}
			);
		};

		retry();
	}

	/// <summary>
	/// The event-driven half of the game-over pair. It builds GameOverData from whatever
	/// TriggerGameOver has stored; if that has not run yet, the statics still hold their reset or
	/// earlier values.
	/// </summary>
	private static void ShowGameOver()
	{
		_reponseNumber++;

		if (_reponseNumber >= 2)
		{
			var gameOverData = new GameOverData()
			{
				GameState = gamestate,
				Rewards = _rewards,
				GameId = _gameId
			};

			UIController.instance.gameObject.SetActive(true);

			if (GameManager.instance.PlayerProfile.Model.TutorialCompleted &&
			    GameManager.instance.PlayerProfile.Model.TipsSeen.Contains("TournamentUnlockedCelebration"))
			{
				UIController.instance.screenManager.PushScreen<GameOverScreen>(gameOverScreen =>
				{
					gameOverScreen.SetUp(gameOverData);
				});
			}
			else
			{
				UIController.instance.screenManager.PushScreen<GameOverScreen_Tutorial>(gameOverScreen =>
				{
					gameOverScreen.SetUp(gameOverData);
				});
			}
		}
	}

	/// <summary>
	/// Runs once per Show, because it removes its own subscription first. The fade goes to white
	/// and clears the stack with true during the fade. After the fade it clears with false and
	/// unloads unused assets one frame later. The counter and game state are reset so the next
	/// game-over pair counts from zero.
	/// </summary>
	private static void DestroyUI()
	{
		InGameEvents.OnGameStarted -= DestroyUI;

		TitanAudioManager.GetMainMenuAudio().LoadingMusic.Stop
		(
			1,
			0
		);

		UIController.instance.otherPopupManager
			.FadeUI
			(
				.3f,
				fadeout =>
				{
					UIController.instance.ClearStack(true);
					fadeout.Invoke();
				},
				Color.white,
				() =>
				{
					UIController.instance.ClearStack(false);

					GameManager.instance.Delay
					(
						Time.deltaTime,
						() =>
						{
							Resources.UnloadUnusedAssets();
						}
					);
				}
			);

		_reponseNumber = 0;
		gamestate = PlayerResult.GameStateType.Lose;
	}

	/// <summary>
	/// When the tutorial is completed, AI info is fetched first; otherwise a default AI object is
	/// used. Continue then calls the profile's StartGame. Each stage reassigns retry, so a timeout
	/// or connection failure repeats the stage that is currently running.
	/// </summary>
	public void StartGame(AncientUnitSelection AncientUnit)
	{
		Action retry = null;

		var Continue = (Action<AI>) (ai =>
		{
			retry = () =>
			{
				GameManager.instance.PlayerProfile.StartGame
				(
					AncientUnit.unit,
					(result, player) =>
					{
						// On failure with error code 6006, the user is reloaded, and loading
						// continues with the reloaded player instead of the player this call
						// returned.
						if (result == DownloadResult.Failure && result.ErrorCode == 6006)
						{
							retry = () =>
							{
								GameManager.instance.PlayerProfile.LoadUser((result3, player3) =>
								{
									result3.ValidateSuccess(() =>
									{
										StartLoading(player3, AncientUnit, ai);
									})
										.ValidateFailure()
										.ValidateTimeOut(retry)
										.ValidateCouldNotConnect(retry)
										.ValidateUpdateTheApp()
										.ValidateServerRunningOldVersion();
								});

							};

							retry();
						}
						else
						{
							result.ValidateSuccess(() =>
								{
									StartLoading(player, AncientUnit, ai);
								})
								.ValidateFailure()
								.ValidateTimeOut(retry)
								.ValidateCouldNotConnect(retry)
								.ValidateUpdateTheApp()
								.ValidateServerRunningOldVersion();
						}
					}
				);
			};

			retry();
		});

		if (GameManager.instance.PlayerProfile.Model.TutorialCompleted)
		{
			retry = () =>
			{
				GameManager.instance.GetAiInfo((result2, ai) =>
				{
					result2.ValidateSuccess(() =>
						{
							Continue(ai);
						})
						.ValidateFailure()
						.ValidateTimeOut(retry)
						.ValidateCouldNotConnect(retry)
						.ValidateUpdateTheApp()
						.ValidateServerRunningOldVersion();
				});
			};

			retry();
		}
		else
		{
			Continue(new AI());
		}
	}

	/// <summary>
	/// Loading music plays for every match except the first tutorial one. The upgrade-derived
	/// values come from GameData applied to the player's current upgrade levels. The ancient unit's
	/// upgrade level is clamped to the number of its unit levels: with 5 levels, a stored 7 becomes
	/// 5 and a negative value becomes 0. The last argument is the skin ID only when island mastery
	/// is unlocked, and 0 otherwise.
	/// </summary>
	private void StartLoading(LocalPlayer player, AncientUnitSelection ancientUnit, AI ai)
	{
		if (GameManager.instance.PlayerProfile.Model.TutorialMatches != 0)
		{
			TitanAudioManager.GetMainMenuAudio().LoadingMusic.Play
			(
				0
			);
		}

		var playerSettings = new PlayerGameSettings
		(
			player.Name,
			player.Country,
			player.MatchmakingRating,
			player.SelectedTitan.Titan.titanData.ID,
			player.SelectedTitan.SelectedSkinInfo.skin.skinID,
			GameManager.instance.GameData.UpgradeEffectiveValue(UpgradeablesConstants.HitPoints,
				player.CurrentUpgradeValues[UpgradeablesConstants.HitPoints]),
			GameManager.instance.GameData.UpgradeEffectiveValue(UpgradeablesConstants.Mana,
				player.CurrentUpgradeValues[UpgradeablesConstants.Mana]),
			player.Consumables[ConsumableConstants.ManaCharge],
			GameManager.instance.GameData.UpgradeEffectiveValue(UpgradeablesConstants.ManaChargeCapacity,
				player.CurrentUpgradeValues[UpgradeablesConstants.ManaChargeCapacity]),
			player.Consumables[ConsumableConstants.PowerCharge],
			GameManager.instance.GameData.UpgradeEffectiveValue(UpgradeablesConstants.PowerChargeCapacity,
				player.CurrentUpgradeValues[UpgradeablesConstants.PowerChargeCapacity]),
			GameManager.instance.PlayerProfile.GetSelectedUnitsIDs.ToArray(),
			GameManager.instance.PlayerProfile.GetSelectedSpellsIDs.ToArray(),
			ancientUnit.unit.unitData.ID,
			Mathf.Clamp(ancientUnit.UpgradeLevel, 0, ancientUnit.unit.unitData.unitLevels.Length),
			player.SelectedTitan.SkillSelections.ToArray(),
			player.AIDifficulty,
			ai.Name,
			ai.Country,
			ai.MatchmakingRating,
			player.ZoneId,
			GameManager.instance.GameData.GetCurrentLevel(GameManager.instance.PlayerProfile.Model.levels)
				.level,
			player.SelectedTitan.SelectedSkinInfo.IslandMasteryUnlocked
				? player.SelectedTitan.SelectedSkinInfo.skin.skinID
				: 0);

		// A player who has not completed the tutorial gets a tutorial match. After that, the next
		// PostMatches.matches.Count matches are offline against AI. For example, with 3 tutorial
		// matches and 4 post matches, totals 3 to 6 use entries 0 to 3, the index being
		// TotalMatchesPlayed minus 3, clamped to 0..3. A total of 7 falls through to the next
		// checks.
		if (!player.TutorialCompleted)
		{
			Singleton<TitanConnector>.instance.InitTutorialMatch(player.TutorialMatches, playerSettings);
		}
		else
		{
			if (player.TotalMatchesPlayed < InterfaceStaticData.tutorialMatches.Length +
			    GameManager.instance.GameData.PostMatches.matches.Count)
			{
				var AIsettings = PlayerGameSettings.CreateAI(playerSettings);

				AIsettings.matchingAIDifficulty = playerSettings.matchingAIDifficulty =
					GameManager.instance.GameData.PostMatches
						.matches[Mathf.Clamp(
							player.TotalMatchesPlayed - InterfaceStaticData.tutorialMatches.Length, 0,
							GameManager.instance.GameData.PostMatches.matches.Count - 1)].AiDifficulty;
				Singleton<TitanConnector>.instance.InitOfflinePlay(playerSettings, AIsettings);
			}
			else if (GameManager.instance.PlayerProfile.Model.abTests["ab_break_losing_streak"] && player.LostStreak >= InterfaceStaticData.metaGameSettings.generalData.NumberOfmatchesUntilGuaranteedAI)
			{
				var AIsettings = PlayerGameSettings.CreateAI(playerSettings);
				AIsettings.matchingAIDifficulty = playerSettings.matchingAIDifficulty = player.AIDifficulty * InterfaceStaticData.metaGameSettings.generalData.PercentageDifficultyGuaranteedAI;
				Singleton<TitanConnector>.instance.InitOfflinePlay(playerSettings, AIsettings);
			}
			else
			{
				Singleton<TitanConnector>.instance.InitOnlinePlay(playerSettings, true);
				// Online play is initialised first, and the connector's StartGame(false) is called
				// after a delay of 9.
				this.Delay(9, () => { Singleton<TitanConnector>.instance.StartGame(false);});
			}
		}

		// After a delay of 30, DownloadResult.Failure is passed to ValidateFailure with a handler
		// that stops the loading music and cleans up the connector.
		this.Delay
		(
			30,
			() =>
			{
				DownloadResult.Failure.ValidateFailure(() =>
				{
					TitanAudioManager.GetMainMenuAudio().LoadingMusic.Stop(1, 0);
					Singleton<TitanConnector>.instance.CleanUp(null);
				});
			}
		);
	}

	private void SetFirstMatchText()
	{
		_tipTitleLabel.text = Strings.Get(StringID.TUTORIAL_LOADING_SCREEN_FIRST_TIME_TITLE);
		_tipBodyLabel.text = Strings.Get(StringID.TUTORIAL_LOADING_SCREEN_FIRST_TIME_MESSAGE);
	}

	/// <summary>
	/// Profile data is read into locals on the calling thread. The worker then fills tipOrbData,
	/// and its early returns end the work with only the field set so far. The completion callback
	/// hands tipOrbData to the caller, possibly with both fields null, in which case SetTip shows
	/// no tip.
	/// </summary>
	private void GetTipOrbData(Action<TipOrbData> callback)
	{
		var tipOrbData = new TipOrbData();
		var gameManager = GameManager.instance;
		var currentTitan = gameManager.PlayerProfile.Model.SelectedTitan.Titan;
		// The first ancient unit of the last tutorial match identifies the ancient that is forced
		// into the first tip after the tutorial.
		var lastTutorialMatchData = InterfaceStaticData.tutorialMatches
			[InterfaceStaticData.tutorialMatches.Length - 1];
		var tutorialManager = gameManager.TutorialManager;

		ThreadPooling.QueueUserWorkItemWithProgress(
			progress =>
			{
				var random = new System.Random();

				if (gameManager.PlayerProfile.Model.TutorialCompleted)
				{
					int totalWeight = 0;
					var listOfPriorities = new List<TipPriority>();
					var weightedLists = new Dictionary<TipPriority, List<UnitData>>();
					TipPriority priority = TipPriority.Low;

					// AncientUnit unlock force
					foreach (var ancient in gameManager.GameData.AncientsUnits)
					{
						// Until "AncientUnitUnlock_3" has been seen, the ancient unit from the
						// last tutorial match is always the tip. Marking the tip seen goes through
						// progress instead of being called on the worker directly.
						if (!gameManager.PlayerProfile.Model.TipsSeen.Contains("AncientUnitUnlock_3") && ancient.unitData.ID == lastTutorialMatchData.rules.ancientUnits[0].orbID)
						{
							progress(() =>
							{
								gameManager.PlayerProfile.AddSeenTip("AncientUnitUnlock_3", null);
							});
							
							tipOrbData.UnitData = ancient.unitData;
							return;
						}
					}

					// random.Range(0, 2) decides between a weighted unit pick and a random spell
					// from the current titan.
					if (random.Range(0, 2) % 2 == 0)
					{
						foreach (var ancient in gameManager.GameData.AncientsUnits)
						{
							// Units are grouped by loadingPriority, and each distinct priority
							// adds its integer value to totalWeight once, however many units share
							// it. Example: units with priorities 1, 1 and 3 give totalWeight 4 and
							// lists {1: two units, 3: one unit}.
							if (!weightedLists.ContainsKey(ancient.unitData.loadingPriority))
							{
								totalWeight += (int)ancient.unitData.loadingPriority;
								weightedLists.Add(ancient.unitData.loadingPriority, new List<UnitData>());
							}
							weightedLists[ancient.unitData.loadingPriority].Add(ancient.unitData);
						}

						foreach (var unit in currentTitan.units)
						{
							if (!weightedLists.ContainsKey(unit.loadingPriority))
							{
								totalWeight += (int)unit.loadingPriority;
								weightedLists.Add(unit.loadingPriority, new List<UnitData>());
							}
							weightedLists[unit.loadingPriority].Add(unit);
						}

						int weightedIndex = random.Range(0, totalWeight);
						listOfPriorities = weightedLists.Keys.ToList();
						listOfPriorities.Sort();

						for (int i = 0; i < listOfPriorities.Count; i++)
						{
							// Walks the sorted priorities and subtracts each weight until the
							// index fits. Example: weights 1 and 3 give totalWeight 4. Index 0
							// picks weight 1, and 1 to 3 pick weight 3.
							if (weightedIndex - (int)listOfPriorities[i] >= 0)
							{
								weightedIndex -= (int)listOfPriorities[i];
							}
							else
							{
								priority = listOfPriorities[i];
								break;
							}
						}
						
						// Once a priority is picked, a unit is chosen at random within that
						// priority's list.
						tipOrbData.UnitData = weightedLists[priority][random.Range(0, weightedLists[priority].Count)];
					}
					else
					{
						tipOrbData.SpellData = currentTitan.spells[random.Range(0, currentTitan.spells.Count)];
					}
				}
				else
				{
					// During the tutorial, the current match's ancient unit is the tip when the
					// first UI unlock entry lists "AncientUnitUnlock_1" or "AncientUnitUnlock_2".
					foreach (var ancient in gameManager.GameData.AncientsUnits)
					{
						if (ancient == tutorialManager.GetAncientUnitIdForCurrentMatch() &&
						    (tutorialManager.TutorialMatchData.uiUnlockData[0].tipsIDs.Contains(
								 "AncientUnitUnlock_1") ||
						     tutorialManager.TutorialMatchData.uiUnlockData[0].tipsIDs.Contains(
								 "AncientUnitUnlock_2")))
						{
							tipOrbData.UnitData = ancient.unitData;
							return;
						}
					}

					// A random newly unlocked unit ID is looked up among the titan's units; when
					// none were unlocked, -1 is used. If no unit matches, the same is tried with a
					// newly unlocked spell ID, using 0 when the list is empty.
					var newUnitsUnlockeList = gameManager.TutorialManager.NewUnitsUnocked;
					int indexUnit =
						newUnitsUnlockeList.Count > 0 ?
							newUnitsUnlockeList[random.Range(0, newUnitsUnlockeList.Count)] : -1;

					foreach (var unit in currentTitan.units)
					{
						if (unit.ID == indexUnit)
						{
							tipOrbData.UnitData = unit;
							return;
						}
					}

					var newSpellsUnlockeList = gameManager.TutorialManager.NewSpellsUnlocked;

					int indexSpell =
						newSpellsUnlockeList.Count > 0 ?
							newSpellsUnlockeList[random.Range(0, newSpellsUnlockeList.Count)] : 0;

					foreach (var spell in currentTitan.spells)
					{
						if (spell.ID == indexSpell)
						{
							tipOrbData.SpellData = spell;
							return;
						}
					}
				}
			},
			() =>
			{
				callback.SafeInvoke(tipOrbData);
			}
		);
	}

	/// <summary>
	/// The tip text comes from string keys built from the ID: a unit with ID 12 reads
	/// "UNIT_12_NAME" and "UNIT_12_DESCRIPTION". The callback is invoked only after the model or
	/// icon has been set.
	/// </summary>
	private void SetTip(TipOrbData tipOrbData, Action callback)
	{
		var currentTitan = GameManager.instance.PlayerProfile.Model.SelectedTitan.Titan;
		UIMappings.KAssetManager.GetAssets(manager =>
		{
			// With no tip data chosen the labels stay as they are and callback runs at once.
			if (tipOrbData != null && tipOrbData.UnitData != null)
			{
				_tipTitleLabel.text = Strings.Get("UNIT_" + tipOrbData.UnitData.ID + "_NAME");
				_tipBodyLabel.text = Strings.Get("UNIT_" + tipOrbData.UnitData.ID + "_DESCRIPTION");
				manager.GetTitan3dUnitsAsync(currentTitan.titanData, tipOrbData.UnitData,
					modelPrefab =>
					{
						// The unit prefab is added under the holder and given the holder's layer.
						// The holder then takes the unit's loading position, rotation and scale
						// before the renderers are refreshed.
						var model = NGUITools.AddChild(_unitModelHolder, modelPrefab.gameObject).GetComponent<ModelInfo>();
						model.gameObject.SetActive(true);
						model.gameObject.SetLayerRecursively(_unitModelHolder.layer);
						model.animation.Play("idle");
						_unitModelHolder.transform.localPosition = tipOrbData.UnitData.loadingPositionUI;
						_unitModelHolder.transform.localRotation = Quaternion.Euler(tipOrbData.UnitData.loadingRotationUI);
						_unitModelHolder.transform.localScale = tipOrbData.UnitData.loadingScaleUI;
						_unitMeshrenderer.RefreshRenderers(true);
						callback.SafeInvoke();
					}
				);
			}
			else if (tipOrbData != null && tipOrbData.SpellData != null)
			{
				// A spell tip hides the island and shows the spell holder. Its icon is looked up
				// by spell ID once the icon assets arrive.
				_island.SetActive(false);
				_tipTitleLabel.text = Strings.Get("SPELL_" + tipOrbData.SpellData.ID + "_NAME");
				_tipBodyLabel.text = Strings.Get("SPELL_" + tipOrbData.SpellData.ID + "_DESCRIPTION");
				_spellModelHolder.SetActive(true);

				manager.GetSpellIconsAsync(spellController =>
				{
					_spellIcon.sprite2D = spellController.GetSprite(tipOrbData.SpellData.ID);
					callback.SafeInvoke();
				});
			}
			else
			{
				callback.SafeInvoke();
			}
		});
	}

	/// <summary>
	/// The battle report is logged only when the results and the report are both present and the
	/// results come from the master client.
	/// </summary>
	private static void LogStatistics(GameResults results)
	{
		if (results != null && results.battleReport != null && results.isFromMasterClient)
		{
			GameEvents.LogBattleReport(results.battleReport);
		}
	}
}

/// <summary>
/// Carries the tip chosen by GetTipOrbData. The shown paths set at most one of the two fields, and
/// both stay null when nothing matched.
/// </summary>
public class TipOrbData
{
	public UnitData UnitData;
	public SpellData SpellData;
}
