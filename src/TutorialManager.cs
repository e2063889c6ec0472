/*
 * Decides which tutorial tips, popups and notifications the interface should show for the local
 * player, and which units and spells count as unlocked or new while the tutorial runs.
 * SetLocalPlayer must be called first: it picks the current and previous entries of the static
 * tutorial match table from the profile's tutorial match count, then SetTutorialRewards compares
 * those two entries. Most queries read the shared _player and _gameData fields. Seen tips are
 * strings in the player's TipsSeen, either fixed names or a prefix plus an orb id. After the
 * tutorial is completed, the unlock checks report every id as unlocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seltalio.Plugins.DeviceUtility;
using Seltalio.Plugins.Utilities;

[Serializable]
public class TutorialManager {
	public TutorialManager() {  }

	public const string UNITS_BUTTON_NOTIFICATION_SHOW_KEY = "unitsButtonNotifcationsShow";
	/// <summary>
	/// Prefixes joined with an orb id to form seen-tip keys, so spell 7 gives "Spell_7" and unit 7
	/// gives "Unit_7".
	/// </summary>
	public const string SPELL_TIP_BODY = "Spell_";
	public const string UNIT_TIP_BODY = "Unit_";

	/// <summary>
	/// Placeholders until SetGameData and SetLocalPlayer replace them.
	/// </summary>
	LocalPlayer _player = new LocalPlayer();
	GameData _gameData = new GameData();

	public TutorialMatchData TutorialMatchData = new TutorialMatchData();
	/// <summary>
	/// Baseline for deciding what is new in the current match; left empty when no match has been
	/// played yet.
	/// </summary>
	TutorialMatchData _previousTutorialMatchData = new TutorialMatchData();

	/// <summary>
	/// Rebuilt by SetTutorialRewards with the orb ids that appear in the current tutorial match but
	/// not in the previous one.
	/// </summary>
	public List<int> NewSpellsUnlocked = new List<int>();
	public List<int> NewUnitsUnocked = new List<int>();
	public List<int> newSeenUnitsList = new List<int>();
	public List<int> newSeenSpellsList = new List<int>();

	public void SetGameData(GameData gameData) {
		_gameData = gameData;
	}

	public void SetLocalPlayer(LocalPlayer localPlayer) {
		_player = localPlayer;
		// The index wraps with modulo, so with 4 table entries and 5 tutorial matches played the
		// entry at index 1 is used.
		TutorialMatchData = InterfaceStaticData.tutorialMatches[GameManager.instance.PlayerProfile.Model.TutorialMatches % InterfaceStaticData.tutorialMatches.Length];
		// When _player has played no tutorial match, an empty entry is used, so every unit and
		// spell of the first match counts as new.
		_previousTutorialMatchData = _player.TutorialMatches - 1 >= 0 ? InterfaceStaticData.tutorialMatches[(GameManager.instance.PlayerProfile.Model.TutorialMatches - 1) % InterfaceStaticData.tutorialMatches.Length] : new TutorialMatchData();
		// Must run after both match entries are assigned, because it compares them.
		SetTutorialRewards();
	}

	/// <summary>
	/// Compares only major.minor of the bundle version with the last version stored in PlayerPrefs.
	/// Stored "1.2.5" and bundle "1.3.0" give "1.2" against "1.3", so it returns true and stores
	/// "1.3.0". On a first run the stored value is empty, so the version is saved but nothing is
	/// shown.
	/// </summary>
	public bool ShouldDisplayChangeLog() {
		var shouldDisplay = false;
		if (_player.TutorialCompleted) {
			var bundleVersion = FormatVersionNumber(DeviceUtility.GetBundleVersion());
			var value = FormatVersionNumber(UnityEngine.PlayerPrefs.GetString(Globals.LAST_SEEN_BUNDLE_VERSION_KEY, string.Empty));
			if (value.Equals(bundleVersion) == false && value != string.Empty) {
				shouldDisplay = true;
			}

			if (!value.Equals(bundleVersion)) {
				UnityEngine.PlayerPrefs.SetString(Globals.LAST_SEEN_BUNDLE_VERSION_KEY, DeviceUtility.GetBundleVersion());
				UnityEngine.PlayerPrefs.Save();
			}
		}
		return shouldDisplay;
	}

	/// <summary>
	/// Returns true as soon as any level between the current and maximum level of any upgrade type
	/// has a single price entry the player can afford. Price tables come from
	/// GameManager.instance.GameData, not from _gameData.
	/// </summary>
	public bool ShouldDisplayShowUpgradeNotification() {
		if (GameManager.instance.PlayerProfile.Model.TutorialCompleted) {
			var maxUpgradeValues = _player.MaximumUpgradeValues;
			var upgradeValues = _player.CurrentUpgradeValues;
			foreach (var key in LocalPlayer.UpgradeablesTypes) {
				for (var i = upgradeValues[key]; i < maxUpgradeValues[key]; i++) {
					foreach (var price in GameManager.instance.GameData.UpgradablesEnumProperties[key].prices[i]) {
						if (price.Value <= GameManager.instance.PlayerProfile.Model.currency[price.Key]) {
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Keeps the first two dot-separated parts, so "2.4.1" becomes "2.4". Input with no dot, such
	/// as "7" or an empty string, comes back unchanged.
	/// </summary>
	string FormatVersionNumber(string oldVersionNumber) {
		var versionNumber = oldVersionNumber;
		var tNs = oldVersionNumber.Split(new[] { '.' });

		if (tNs.Length >= 2) {
			versionNumber = string.Format("{0}.{1}", tNs[0], tNs[1]);
		}

		return versionNumber;
	}

	/// <summary>
	/// Only the first uiUnlockData entry of each match is checked. The newest match that lists the
	/// id decides: true if the tip is unseen, false if seen. An id found in no match, or a
	/// completed tutorial, gives false.
	/// </summary>
	public bool ShouldShowTutorialElement(string tutorialElementId) {
		if (!_player.TutorialCompleted) {
			var tutMatches = GameManager.instance.PlayerProfile.Model.TutorialMatches;
			//check previous matches back to the start
			for (var i = tutMatches; i >= 0; i--) {
				var tutData = InterfaceStaticData.tutorialMatches[i % InterfaceStaticData.tutorialMatches.Length];
				if (tutData.uiUnlockData.Length > 0) {
					var ftData = tutData.uiUnlockData[0];
					for (var j = 0; j < ftData.tipsIDs.Count; j++) {
						if (ftData.tipsIDs[j] == tutorialElementId) {
							if (_player.TipsSeen.Contains(tutorialElementId) == false) {
								return true;
							}
							return false;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// During the tutorial, returns the first ancient unit of the current match. After it, until
	/// "AncientUnitUnlock_3" is seen, returns the first ancient unit of the last tutorial match.
	/// When no unit matches, an empty AncientUnit is returned.
	/// </summary>
	public AncientUnit GetAncientUnitIdForCurrentMatch() {
		if (_player.TutorialCompleted == false) {
			if (TutorialMatchData.rules.ancientUnits.Length > 0) {
				return _gameData.AncientsUnits.Find(x => x.unitData.ID == TutorialMatchData.rules.ancientUnits[0].orbID) ?? new AncientUnit();
			}
		} else if (!_player.TipsSeen.Contains("AncientUnitUnlock_3")) {
			return _gameData.AncientsUnits.Find(x => x.unitData.ID == InterfaceStaticData.tutorialMatches[InterfaceStaticData.tutorialMatches.Length - 1].rules.ancientUnits[0].orbID) ?? new AncientUnit();
		}
		return new AncientUnit();
	}

	/// <summary>
	/// One entry per ancient unit listed across all tutorial matches, in table order. Duplicates
	/// are kept, and an empty AncientUnit stands in for any id not found in _gameData.
	/// </summary>
	public List<AncientUnit> GetAllAncientUnitIds() {
		var ids = new List<AncientUnit>();
		for (var i = 0; i < InterfaceStaticData.tutorialMatches.Length; i++) {
			for (var j = 0; j < InterfaceStaticData.tutorialMatches[i].rules.ancientUnits.Length; j++) {
				ids.Add(_gameData.AncientsUnits.Find(x => x.unitData.ID == InterfaceStaticData.tutorialMatches[i].rules.ancientUnits[j].orbID) ?? new AncientUnit());
			}
		}
		return ids;
	}

	/// <summary>
	/// The Contains check avoids asking the profile to add a tip that is already recorded.
	/// </summary>
	public void MarkTutorialElementAsSeen(string tutorialElementId) {
		if (!_player.TipsSeen.Contains(tutorialElementId)) {
			GameManager.instance.PlayerProfile.AddSeenTip(tutorialElementId);
		}
	}

	public bool ShouldShowTitanSelectUnlocked() {
		if (_player.TutorialCompleted && !_player.TipsSeen.Contains("TitanSelectUnlocked")) {
			return true;
		}

		return false;
	}

	public bool ShouldShowSkillTreeTutorial() {
		if (!_player.TipsSeen.Contains("SkillTreeUnlocked") && _gameData.Skills.Count > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// During the tutorial, true if the current match's first unlock entry lists any of the three
	/// ancient tips or the player has already seen one of them; false if the match has no unlock
	/// entry.
	/// </summary>
	public bool FrontScreen_AncinetUnitsAvailable() {
		if (!_player.TutorialCompleted) {
			if (TutorialMatchData.uiUnlockData.Length > 0) {
				var ftData = TutorialMatchData.uiUnlockData[0];
				return ftData.tipsIDs.Contains("AncientUnitUnlock_1") ||
								ftData.tipsIDs.Contains("AncientUnitUnlock_2") ||
								ftData.tipsIDs.Contains("AncientUnitUnlock_3") ||
								_player.TipsSeen.Contains("AncientUnitUnlock_1") ||
								_player.TipsSeen.Contains("AncientUnitUnlock_2") ||
								_player.TipsSeen.Contains("AncientUnitUnlock_3");
			}
			return false;
		}
		return true;
	}

	public bool ShouldShowTournamentTutorial() {
		if (_player.TutorialCompleted && !_player.TipsSeen.Contains("TournamentUnlocked")) {
			return true;
		}
		return false;
	}

	public bool IsInFirstTutorialMatch() {
		if (!_player.TutorialCompleted && _player.TutorialMatches == 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Always returns false, so this popup never shows.
	/// </summary>
	public bool ShouldShowFacebookLoginPopup() {
		return false;
	}

	/// <summary>
	/// True only when at least one skill is unlocked and every slot on the selected titan is -1,
	/// meaning no skill is chosen. An empty selection list also gives true.
	/// </summary>
	public bool ShouldShowSkillTreeNotification() {
		if (_player.SkillUnlockedSoFar > 0) {
			var skillSelections = _player.SelectedTitan.SkillSelections;
			for (var i = 0; i < skillSelections.Count; i++) {
				if (skillSelections[i] > -1) {
					return false;
				}
			}
			return true;
		}
		return false;
	}

	public bool ShouldShowAncientUnlockNotification() {
		AncientUnitSelection selection;
		return ShouldShowAncientUnlockNotification(out selection);
	}

	/// <summary>
	/// Only ancients with startLevel 0 are considered. If any of them is already upgraded, the
	/// result is false with a null selection. Otherwise the first one, in dictionary order, whose
	/// tokens cover its first upgrade cost is returned.
	/// </summary>
	public bool ShouldShowAncientUnlockNotification(out AncientUnitSelection selection) {
		selection = null;
		if (_player.TutorialCompleted) {
			foreach (var au in _player.AncientUnitSelections) {
				if (au.Key.metaData.startLevel == 0) {
					if (au.Value.UpgradeLevel > 0) {
						selection = null;
						return false;
					} else if (selection == null && au.Key.metaData.upgrades.Count > 0 && au.Value.AncientTokens >= au.Key.metaData.upgrades[0].AncientTokens) {
						selection = au.Value;
					}
				}
			}
		}

		return selection != null;
	}

	public bool ShouldShowMysteryBoxOneTimeClaimable() {
		if (!_player.OneTimeClaimables.Contains(LocalPlayer.OneTimeClaim.MysteryBoxClaim) && _player.TutorialCompleted) {
			return true;
		}
		return false;
	}

	public bool ShouldShowGetFirstHealthUpgrade() {
		// Also requires the HitPoints upgrade to still be at level 0.
		if (!_player.OneTimeClaimables.Contains(LocalPlayer.OneTimeClaim.FirstHealthUpgrade) && _player.TutorialCompleted && _player.CurrentUpgradeValues[UpgradeablesConstants.HitPoints] == 0) {
			return true;
		}
		return false;
	}

	public bool ShouldShowLikeFacebookPage() {
		return false;
	}

	public bool ShouldShowTitanUnlockPopup() {
		// The match threshold comes from online settings. The final test looks for any titan the
		// player does not own whose gold or token price the player can pay.
		if (_player.TotalMatchesPlayed >= OnlineSettingsValues.instance.onlineSettings.data.numberOfMatchesToDisplayTitanUnlock) {
			if (!_player.TipsSeen.Contains("TitanPopupUnlocked")) {
				if (_player.TutorialCompleted) {
					if (_gameData.Titans.Find(x => !_player.OwnedTitans.ContainsKey(x.titanData) && ((x.titanData.prices.ContainsKey(GameCurrencyConstants.Gold) && x.titanData.prices[GameCurrencyConstants.Gold] <= _player.currency[GameCurrencyConstants.Gold]) || (x.titanData.prices.ContainsKey(GameCurrencyConstants.Token) && x.titanData.prices[GameCurrencyConstants.Token] <= _player.currency[GameCurrencyConstants.Token]))) != null) {
						return true;
					}
				}
			}
		}
		return false;
	}

	public bool ShouldShowRateAppPopup() {
		return false;
	}

	/// <summary>
	/// Only during the tutorial is any work queued. After completion the queue stays empty and
	/// onComplete is simply called with Success when the queue runs.
	/// </summary>
	public void SetTutorialRewards(Action<DownloadResult, LocalPlayer> onComplete = null) {

		var tutRewardsQueue = new ActionQueue();
		if (!_player.TutorialCompleted) {
			NewUnitsUnocked = new List<int>();
			NewSpellsUnlocked = new List<int>();

			var prevUnits = _previousTutorialMatchData.rules.playerUnits.ToList();
			foreach (var unit in TutorialMatchData.rules.playerUnits) {
				// Copied into a local so each queued lambda captures this iteration's id.
				var unitId = unit.orbID;
				if (prevUnits.Find(x => x.orbID == unitId) == null) {
					//this is new
					if (_player.TutorialMatches > 0 && !_player.TipsSeen.Contains(UNIT_TIP_BODY + unitId)) {
						_player.Rewards[Rewards.RewardsListType.TutorialRewards].Add(new TutorialRewardItem { item = InterfaceStaticData.GetUnitData(unitId) });
					}

					NewUnitsUnocked.Add(unitId);
					// Each queued save of the "Unit_" tip calls its continuation only on success.
					// On failure it calls onComplete with the failure result and does not
					// continue.
					tutRewardsQueue.AddAction(action => GameManager.instance.PlayerProfile.AddSeenTip(UNIT_TIP_BODY + unitId, (result, player) => {
						if (result == DownloadResult.Success) {
							action();
						} else {
							onComplete.SafeInvoke(result, player);
						}
					}));
				}
			}

			var prevSpells = _previousTutorialMatchData.rules.playerSpells.ToList();
			foreach (var spell in TutorialMatchData.rules.playerSpells) {
				var spellId = spell.orbID;
				if (prevSpells.Find(x => x.orbID == spellId) == null) {
					//this is new
					if (_player.TutorialMatches > 0 && !_player.TipsSeen.Contains(SPELL_TIP_BODY + spellId)) {
						_player.Rewards[Rewards.RewardsListType.TutorialRewards].Add(new TutorialRewardItem { item = InterfaceStaticData.GetSpellData(spellId) });
					}

					NewSpellsUnlocked.Add(spellId);
					// Same pattern as the unit loop, with "Spell_" tip keys.
					tutRewardsQueue.AddAction(action => GameManager.instance.PlayerProfile.AddSeenTip(SPELL_TIP_BODY + spellId, (result, player) => {
						if (result == DownloadResult.Success) {
							action();
						} else {
							onComplete.SafeInvoke(result, player);
						}
					}));
				}
			}
		}

		// The callback given to RunParallel reports Success together with the current player.
		tutRewardsQueue.RunParallel(() => onComplete.SafeInvoke(DownloadResult.Success, _player));
	}

	/// <summary>
	/// Previous spells {3,5} and current spells {3,5,8} make IsSpellNew(8) true and IsSpellNew(3)
	/// false. At match count 1, every spell of the current match counts as new.
	/// </summary>
	public bool IsSpellNew(int id) {
		if (!_player.TutorialCompleted) {
			//must be at least the second match
			if (_player.TutorialMatches == 1) {
				var spells = TutorialMatchData.rules.playerSpells;
				return spells.Any(spell => spell.orbID == id);
			} else {
				var prevSpells = _previousTutorialMatchData.rules.playerSpells.ToList();
				var spells = TutorialMatchData.rules.playerSpells;
				return spells.Any(spell => prevSpells.Find(x => x.orbID == spell.orbID) == null && spell.orbID == id);
			}

		}
		return false;
	}

	/// <summary>
	/// Same rule as IsSpellNew, applied to player units.
	/// </summary>
	public bool IsUnitNew(int id) {
		if (!_player.TutorialCompleted) {
			//must be at least the second match
			if (_player.TutorialMatches == 1) {
				var units = TutorialMatchData.rules.playerUnits;
				return units.Any(unit => unit.orbID == id);
			} else {
				var prevUnits = _previousTutorialMatchData.rules.playerUnits.ToList();
				var units = TutorialMatchData.rules.playerUnits;
				return units.Any(unit => prevUnits.Find(x => x.orbID == unit.orbID) == null && unit.orbID == id);
			}

		}
		return false;
	}

	/// <summary>
	/// During the tutorial, only spells in the current match are unlocked. After it, any id returns
	/// true, even one that matches no spell.
	/// </summary>
	public bool IsSpellUnlocked(int id) {
		if (!_player.TutorialCompleted) {
			var spells = TutorialMatchData.rules.playerSpells;
			foreach (var spell in spells) {
				if (spell.orbID == id) {
					return true;
				}
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same rule as IsSpellUnlocked, applied to player units.
	/// </summary>
	public bool IsUnitUnlocked(int id) {
		if (!_player.TutorialCompleted) {
			var units = TutorialMatchData.rules.playerUnits;
			foreach (var unit in units) {
				if (unit.orbID == id) {
					return true;
				}
			}
			return false;
		}
		return true;
	}
}
