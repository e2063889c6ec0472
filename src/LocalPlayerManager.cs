/*
 * Keeps the local player's profile in step with the game server and tells the UI when parts of it
 * change. Almost every public action sends one request through Server and, on success, passes the
 * returned LocalPlayer to SetModel, which merges it with the current Model before storing it. Some
 * purchases then adjust Model by hand to hold costs or gains as pending entries in Model.Rewards,
 * and AddAndClearReward later adds those rewards into the profile and empties the list. The Fire
 * methods raise the events with slices of Model. An IAPManager handles store products and
 * unfinished purchases and gets the same game data and server adapter as this component.
 */
using System;
using System.Collections.Generic;
using ArmyGeneral.Server;
using ArmyGeneralServerScripts;
using Seltalio.IAP;
using UnityEngine;
using System.Linq;
using ShopItemsDescriptiveArguments = ShopProducts.ShopItemsDescriptiveArguments;

/// <summary>
/// Component that owns the LocalPlayer model: it applies server responses to Model, tracks pending
/// local changes (skill choices, charges bought but not yet sent), throttles leaderboard fetches
/// and raises change events for listeners.
/// </summary>
[System.Serializable]
public class LocalPlayerManager : GameManagerComponent<LocalPlayer>
{
    /// <summary>
    /// Set by SelectSkillOption when a chosen skill differs from the stored one, and read by
    /// SaveSelectedSkills. SetModel clears it, so any successful server update drops a pending
    /// skill change.
    /// </summary>
    bool SkillSetChanged = false;
    /// <summary>
    /// Read by SaveDeselectedUnitsAndSpells to decide whether to send a request. SetModel and a
    /// successful save clear it.
    /// </summary>
    bool UnitAndSpellDeselectionChanged = false;
    /// <summary>
    /// Earliest server time at which GetGlobalLeaderBoard may fetch again. MinValue lets the next
    /// call fetch, and MaxValue blocks fetches while a request is in flight.
    /// </summary>
    DateTime globalLeaderBoardRefresh;
    /// <summary>
    /// Same throttle as globalLeaderBoardRefresh, used for the country leaderboard.
    /// </summary>
    DateTime localLeaderBoardRefresh;

    /// <summary>
    /// Each event below is raised by its Fire method with the matching part of Model. Handlers get
    /// the live collections, not snapshots.
    /// </summary>
    public event Action<IDictionary<LocalPlayer.ExperienceType, LevelUpData>> OnLevelChanged;
    public event Action<IDictionary<GameCurrencyConstants, int>> OnCurrencyChanged;
    public event Action<int> OnBattlePointsChanged;
    public event Action<TitanSelection> OnTitanSelectionChanged;
    public event Action<IDictionary<AncientUnit, AncientUnitSelection>> OnAncientPropertiesChanged;
    public event Action<int> OnSkillAmountChanged;
    public event Action<Tournament> OnTournamentChanged;
    public event Action<LeaderBoard> OnGlobalLeaderBoardChanged;
    public event Action<LeaderBoard> OnLocalLeaderBoardChanged;
    public event Action<DailyChallenge> OnDailyChallengeChanged;
    public event Action<IDictionary<UpgradeablesConstants, int>> OnMaximumUpgradeChanged;
    public event Action<IDictionary<UpgradeablesConstants, int>> OnCurrentUpgradeChanged;
    public event Action<IDictionary<ConsumableConstants, int>> OnConsumableAmountChanged;

    /// <summary>
    /// Backing delegate for OnProductListChanged. FireOnProductListChanged invokes it with the
    /// store's products and unfinished purchases.
    /// </summary>
    Action<ShopProducts, IList<Purchase>> productListChanged;

    public event Action<ShopProducts, IList<Purchase>> OnProductListChanged
    {
        add { productListChanged += value; }
        remove { productListChanged -= value; }
    }

    public event Action<string> OnNameChanged;

    /// <summary>
    /// Mana charges bought on this device with IncrementManaChargeLocaly but not yet sent to the
    /// server. PurchaseLocalManaCharges and a successful StartGame reset it to zero.
    /// </summary>
    public int UnpurchasedManaCharges
    {
        get;
        private set;
    }

    /// <summary>
    /// Power charges bought on this device with IncrementTitanPowerLocaly but not yet sent.
    /// PurhcaseLocalPowerCharges and a successful StartGame reset it to zero.
    /// </summary>
    public int UnpurhcasedTitanPower
    {
        get;
        private set;
    }


    /// <summary>
    /// Merges a player received from the server with the current Model and stores the result. The
    /// incoming player gets the current Model added through LocalPlayer's + operator, then has its
    /// own pending reward totals taken off through the - operator. Levels are then rebuilt from
    /// each experience type's experienceNeeded. The "you" row of both leaderboards gets the
    /// incoming name, country, rating and current level, and the current leaderboards carry over to
    /// the new model. Both dirty flags are cleared.
    /// </summary>
    public override void SetModel(LocalPlayer model)
    {
        model += this.Model;
        model -= model.Rewards.TotalRewards;
        // Level records are rebuilt from their experience totals because the merge above can
        // change experience without moving the level numbers.
        foreach (LocalPlayer.ExperienceType expType in LocalPlayer.ExperienceTypes)
        {
            model.levels[expType] = GameData.GetLevelFromXp(expType, model.levels[expType].experienceNeeded);
        }
        Model.GlobalLeaderBoard.you.name = Model.LocalLeaderBoard.you.name = model.Name;
        Model.GlobalLeaderBoard.you.Country = Model.LocalLeaderBoard.you.Country = model.Country;
        Model.GlobalLeaderBoard.you.RatingPoints = Model.LocalLeaderBoard.you.RatingPoints = model.MatchmakingRating;
        Model.GlobalLeaderBoard.you.levelData = Model.LocalLeaderBoard.you.levelData = GameData.GetCurrentLevel(model.levels);
        // Leaderboards are fetched separately (GetGlobalLeaderBoard, GetLocalLeaderBoard), so the
        // ones already loaded move to the new model.
        model.GlobalLeaderBoard = Model.GlobalLeaderBoard;
        model.LocalLeaderBoard = Model.LocalLeaderBoard;
        base.SetModel(model);

        this.SkillSetChanged = false;
        this.UnitAndSpellDeselectionChanged = false;
    }

    public void FireOnCurrentUpgradeChanged()
    {
        OnCurrentUpgradeChanged.SafeInvoke(Model.CurrentUpgradeValues);
    }

    public void FireOnMaximumUpgradeChanged()
    {
        OnMaximumUpgradeChanged.SafeInvoke(Model.MaximumUpgradeValues);
    }

    public void FireOnProductListChanged()
    {
        productListChanged.SafeInvoke(inAppManager.Products, inAppManager.UnfinishedPurchases);
    }

    public void FireOnTournamentChanged()
    {
        OnTournamentChanged.SafeInvoke(Model.Tournament);
    }

    public void FireOnGlobalLeaderBoardChanged()
    {
        OnGlobalLeaderBoardChanged.SafeInvoke(Model.GlobalLeaderBoard);
    }

    public void FireOnLocalLeaderBoardChanged()
    {
        OnLocalLeaderBoardChanged.SafeInvoke(Model.LocalLeaderBoard);
    }

    public void FireOnNameChanged()
    {
        OnNameChanged.SafeInvoke(Model.Name);
    }

    public void FireOnBattlePointsChanged()
    {
        OnBattlePointsChanged.SafeInvoke(Model.BattlePoints);
    }

    public void FireOnSkillAmountChanged()
    {
        OnSkillAmountChanged.SafeInvoke(Model.SkillUnlockedSoFar);
    }

    public void FireOnLevelChanged()
    {
        OnLevelChanged.SafeInvoke(Model.levels);
    }

    public void FireOnCurrencyChanged()
    {
        OnCurrencyChanged.SafeInvoke(Model.currency);
    }

    /// <summary>
    /// Reads consumables from GameManager.instance.PlayerProfile.Model, not from this component's
    /// Model.
    /// </summary>
    public void FireOnConsumableAmountChanged()
    {
        OnConsumableAmountChanged.SafeInvoke(GameManager.instance.PlayerProfile.Model.Consumables);
    }

    public void FireOnTitanSelectionChanged()
    {
        OnTitanSelectionChanged.SafeInvoke(Model.SelectedTitan);
    }

    public void FireOnAncientPropertiesChanged()
    {
        OnAncientPropertiesChanged.SafeInvoke(Model.AncientUnitSelections);
    }

    public void FireOnDailyChallengeChanged()
    {
        OnDailyChallengeChanged.SafeInvoke(Model.DailyChallenge);
    }

    /// <summary>
    /// Returns a new list of the IDs of the selected titan's units, in the order of its units list.
    /// Each read builds a fresh list.
    /// </summary>
    public List<int> GetSelectedUnitsIDs
    {
        get
        {
            List<int> ids = new List<int>(Model.SelectedTitan.Titan.units.Count);
            foreach (UnitData unitData in Model.SelectedTitan.Titan.units)
            {
                ids.Add(unitData.ID);
            }
            return ids;
        }
    }

    /// <summary>
    /// Returns a new list of the IDs of the selected titan's spells, in list order.
    /// </summary>
    public List<int> GetSelectedSpellsIDs
    {
        get
        {
            List<int> ids = new List<int>(Model.SelectedTitan.Titan.spells.Count);
            foreach (SpellData spellData in Model.SelectedTitan.Titan.spells)
            {
                ids.Add(spellData.ID);
            }
            return ids;
        }
    }

    /// <summary>
    /// Adds the pending reward totals into Model, rebuilds levels, raises one event per reward
    /// category that changed, updates achievements and analytics, and then replaces Model.Rewards
    /// with an empty Rewards. The reset has to come last: the checks and the income log read the
    /// rewards first, and clearing them keeps the same rewards from being added twice.
    /// </summary>
    public void AddAndClearReward()
    {
        RewardBranch freshRewards = Model.Rewards.TotalRewards;
        Model += freshRewards;

        foreach (LocalPlayer.ExperienceType experienceType in LocalPlayer.ExperienceTypes)
        {
            Model.levels[experienceType] = GameData.GetLevelFromXp(experienceType, Model.levels[experienceType].experienceNeeded);
        }

        // Battle points count when base amount plus bonus is positive. For example, amount 0 and
        // bonus 5 still raise the tournament event, since battle points show in the tournament
        // data.
        if ((freshRewards.BattlePointRewardItem.Amount + freshRewards.BattlePointRewardItem.Bonus) > 0)
        {
            FireOnTournamentChanged();
        }

        if (freshRewards.SkillRewardItem.Amount > 0)
        {
            FireOnSkillAmountChanged();
        }

        // Each loop stops at the first positive category, so its event fires once no matter how
        // many currencies, experience types, upgrades or consumables changed.
        foreach (GameCurrencyConstants currencyType in LocalPlayer.GameCurrencyTypes)
        {
            if (freshRewards.CurrencyRewardItems[currencyType] > 0)
            {
                FireOnCurrencyChanged();
                break;
            }
        }

        foreach (KeyValuePair<LocalPlayer.ExperienceType, XPRewardItem> pair in freshRewards.XPRewardItems)
        {
            if (pair.Value.Amount > 0)
            {
                FireOnLevelChanged();
                GooglePlayAchievements.UpdateReachLevelX(GameData.GetCurrentLevel(Model.levels).level);
                break;
            }
        }
        foreach (UpgradeablesConstants upgradeType in LocalPlayer.UpgradeablesTypes)
        {
            if (freshRewards.UpgradeRewardItems[upgradeType].Amount > 0)
            {
                FireOnMaximumUpgradeChanged();
                break;
            }
        }
        foreach (KeyValuePair<ConsumableConstants, ConsumableRewardItem> consumablePair in freshRewards.ConsumableRewarditems)
        {
            if (consumablePair.Value.Amount > 0)
            {
                FireOnConsumableAmountChanged();
                break;
            }
        }

        // Reads Model.Rewards.TotalRewards again instead of freshRewards; any ancient token entry
        // counts, with no check on its amount.
        if (Model.Rewards.TotalRewards.AncientunitTokenRewardItems.Count > 0)
        {
            FireOnAncientPropertiesChanged();
        }

        // The first TournamentRewardItem in the tournament rewards list gives the placement sent
        // to the achievement. Other items in that list are ignored.
        if (Model.Rewards[Rewards.RewardsListType.TournamentRewards].RewardList.Count > 0)
        {
            TournamentRewardItem tournR = (TournamentRewardItem)Model.Rewards[Rewards.RewardsListType.TournamentRewards].RewardList.Find(x => x is TournamentRewardItem);
            if (tournR != null)
            {
                GooglePlayAchievements.UpdateTournamentPlacement(tournR.Amount);
            }
        }

        GameEvents.LogIncomeEvent(Model.Rewards);
       
        Model.Rewards = new Rewards();
    }

    /// <summary>
    /// Asks the server to buy a titan with the given currency. On success the server model is
    /// applied. The titan's price is then added back to currency and recorded as a negative Misc
    /// currency reward, so the charge is held as a pending entry in Model.Rewards. The callback
    /// gets Model whatever the result.
    /// </summary>
    public void PurchaseTitan(TitanData titanData, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        Server.PurchaseTitan(titanData.ID, currencyType, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                FireOnTitanSelectionChanged();
                FireOnCurrencyChanged();
                Model.currency[currencyType] += titanData.prices[currencyType];
                Model.Rewards[Rewards.RewardsListType.Misc].Add(new CurrencyRewardItem() { type = currencyType, Amount = -titanData.prices[currencyType] });
                GameEvents.LogSpentEvent("Titan", titanData.referenceName, currencyType.ToString(), "1", titanData.prices[currencyType].ToString());
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Sends a selection request only when the titan differs from the current one; otherwise it
    /// reports Success with the unchanged Model and makes no request.
    /// </summary>
    public void SelectTitan(TitanData titanData, Action<DownloadResult, LocalPlayer> callback = null)
    {
        if (Model.SelectedTitan.Titan.titanData != titanData)
        {
            Server.SelectTitan(titanData.ID, delegate(DownloadResult result, LocalPlayer localPlayer)
            {
                if (result == DownloadResult.Success)
                {
                    SetModel(localPlayer);
                    FireOnTitanSelectionChanged();
                }
                callback.SafeInvoke(result, Model);
            });
        }
        else
        {
            callback.SafeInvoke(DownloadResult.Success, Model);
        }
    }

    /// <summary>
    /// Buys one level of an upgrade. After SetModel, CurrentUpgradeValues holds the new level, so
    /// the price comes from the entry one below it: going from level 2 to 3 reads prices[2]. That
    /// price is added back to currency and held as a negative Misc reward, like other purchases.
    /// </summary>
    public void PurchaseUpgrades(UpgradeablesConstants upgrade, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.Upgrade(currencyType, upgrade, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                FireOnCurrentUpgradeChanged();
                // Depends on SetModel having run first; reading the level before the merge would
                // pick the price of the previous level.
                int price = upgrade.Properties().prices[Model.CurrentUpgradeValues[upgrade] - 1][currencyType];
                Model.currency[currencyType] += price;
                Model.Rewards[Rewards.RewardsListType.Misc].Add(new CurrencyRewardItem() { type = currencyType, Amount = -price });
                GameEvents.LogSpentEvent("Upgrade", upgrade.Properties().LocalizedNameId, currencyType.ToString(), "1", price.ToString());
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Buys amountGiven mana charges on the server. Unlike the titan and upgrade purchases, it adds
    /// no pending currency entry. The analytics event logs the per-unit price, not a total.
    /// </summary>
    public void PurchaseManaCharges(int amountGiven, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.PurchaseManaCharges(amountGiven, currencyType, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                FireOnConsumableAmountChanged();
                FireOnCurrencyChanged();
                GameEvents.LogSpentEvent("Charges", ConsumableConstants.ManaCharge.Properties().type.ToString(), currencyType.ToString(), amountGiven.ToString(), ConsumableConstants.ManaCharge.Properties().PricesPerUnit[currencyType].ToString());
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Buys a bundle pack. After the server model is applied, the cost is returned to currency and
    /// held as a negative Misc reward. Each consumable in the bundle is taken back off
    /// Model.Consumables and recorded as a positive ConsumableRewardItem, so the bundle's contents
    /// also wait in Model.Rewards until the rewards are applied.
    /// </summary>
    public void PurchaseBundle(PurchasebleBundlePack bundle, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.PurchaseBundle(bundle.BundleId, currencyType, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                Model.currency[currencyType] += bundle.Cost[currencyType];
                Model.Rewards[Rewards.RewardsListType.Misc].Add(new CurrencyRewardItem() { Amount = -bundle.Cost[currencyType], type = currencyType });
                // Loops over a copy of the bundle's consumable keys.
                List<ConsumableConstants> consumables = bundle.Consumables.Keys.ToList();
                foreach (ConsumableConstants consumable in consumables)
                {
                    Model.Consumables[consumable] -= bundle.Consumables[consumable];
                    Model.Rewards[Rewards.RewardsListType.Misc].Add(new ConsumableRewardItem() { type = consumable, Amount = bundle.Consumables[consumable] });
                }
                // The consumable event is raised only when the bundle contains at least one
                // consumable; the currency event always follows.
                if (bundle.Consumables.Count > 0)
                {
                    FireOnConsumableAmountChanged();
                }
                FireOnCurrencyChanged();
                GameEvents.LogSpentEvent("BundlePack", bundle.LocalizedNameId, currencyType.ToString(), "1", bundle.Cost[currencyType].ToString());          
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Claims a video-reward bundle. On success the server model is applied, the consumable event
    /// fires and the watch is logged.
    /// </summary>
    public void WatchVideoBundle(VideoBundlePack bundle, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.WatchVideoBundle(bundle.BundleId, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                FireOnConsumableAmountChanged();
                GameEvents.LogWatchVideoForRewardEvent("VideoForReward", bundle.LocalizedNameId, "1");
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Buys one mana charge on this device only: if the balance covers the per-unit price, that
    /// price is taken from currency and the pending counter goes up by one. With too little
    /// currency nothing changes and no event fires. Nothing is sent until PurchaseLocalManaCharges.
    /// </summary>
    public void IncrementManaChargeLocaly(GameCurrencyConstants currencyType)
    {
        if (Model.currency[currencyType] >= GameData.ConsumablesEnumProperties[ConsumableConstants.ManaCharge].PricesPerUnit[currencyType])
        {
            UnpurchasedManaCharges++;
            Model.currency[currencyType] -= GameData.ConsumablesEnumProperties[ConsumableConstants.ManaCharge].PricesPerUnit[currencyType];
            FireOnCurrencyChanged();
            FireOnConsumableAmountChanged();
        }
    }

    /// <summary>
    /// Same as IncrementManaChargeLocaly, but for power charges and UnpurhcasedTitanPower.
    /// </summary>
    public void IncrementTitanPowerLocaly(GameCurrencyConstants currencyType)
    {
        if (Model.currency[currencyType] >= GameData.ConsumablesEnumProperties[ConsumableConstants.PowerCharge].PricesPerUnit[currencyType])
        {
            UnpurhcasedTitanPower++;
            Model.currency[currencyType] -= GameData.ConsumablesEnumProperties[ConsumableConstants.PowerCharge].PricesPerUnit[currencyType];
            FireOnCurrencyChanged();
            FireOnConsumableAmountChanged();
        }
    }

    /// <summary>
    /// Sends all pending power charges in one request with no callback. The local PowerCharge count
    /// is raised right after the request is made, without checking the result, and the counter goes
    /// back to zero.
    /// </summary>
    public void PurhcaseLocalPowerCharges(GameCurrencyConstants currencyType)
    {
        if (UnpurhcasedTitanPower > 0)
        {
            PurchasePowerCharges(UnpurhcasedTitanPower, currencyType, null);
            Model.Consumables[ConsumableConstants.PowerCharge] += UnpurhcasedTitanPower;
            UnpurhcasedTitanPower = 0;
        }
    }

    /// <summary>
    /// Sends all pending mana charges in one request with no callback, then raises the local
    /// ManaCharge count and resets the counter, as PurhcaseLocalPowerCharges does for power.
    /// </summary>
    public void PurchaseLocalManaCharges(GameCurrencyConstants currencyType)
    {
        if (UnpurchasedManaCharges > 0)
        {
            PurchaseManaCharges(UnpurchasedManaCharges, currencyType, null);
            Model.Consumables[ConsumableConstants.ManaCharge] += UnpurchasedManaCharges;
            UnpurchasedManaCharges = 0;
        }
    }

    /// <summary>
    /// Buys power charges on the server. On success it applies the server model and logs the spend,
    /// with no events and no pending currency entry.
    /// </summary>
    public void PurchasePowerCharges(int amountGiven, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.PurchasePowerCharges(amountGiven, currencyType, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                GameEvents.LogSpentEvent("Charges", ConsumableConstants.PowerCharge.Properties().type.ToString(), currencyType.ToString(), amountGiven.ToString(), ConsumableConstants.PowerCharge.Properties().PricesPerUnit[currencyType].ToString());
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Tells the server a consumable was used and applies the returned model on success. No events
    /// are raised here.
    /// </summary>
    public void UseConsumable(ConsumableConstants consumable, Action<DownloadResult, LocalPlayer> callback = null)
    {
        Server.ConsumableUsed(consumable, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Asks the server to double the rewards of the finished game with this ID. On success it
    /// applies the model and raises the currency event.
    /// </summary>
    public void DoubleUpGameOverRewards(Guid gameID, Action<DownloadResult, LocalPlayer> callback = null)
    {
        Server.DoubleUpGameOver(gameID, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                FireOnCurrencyChanged();
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Asks the server for test gold. After the server model is applied, the amount is recorded as
    /// a positive Misc reward and taken back off currency, so the gold appears when the rewards are
    /// applied. This mirrors the purchase methods, which do the same with a cost.
    /// </summary>
    public void GetCheatGold(int amount, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.AddCheatGold(amount, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                Model.Rewards[Rewards.RewardsListType.Misc].Add(new CurrencyRewardItem() { type = GameCurrencyConstants.Gold, Amount = amount });
                Model.currency[GameCurrencyConstants.Gold] -= amount;
            }
            callback.SafeInvoke(result, Model);
        });
    }
    public void GetCheatBattlePoints(int amount, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.AddCheatBattlePoints(amount, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Test helpers: each sends an amount to the server and applies the returned model on success.
    /// </summary>
    public void GetCheatXpBooster(int amount, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.AddCheatExperienceBooster(amount, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
            }
            callback.SafeInvoke(result, Model);
        });
    }

    public void GetCheatBattlePointBooster(int amount, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.AddCheatBattlePointBooster(amount, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Test skin tokens are held as a pending positive Token reward and taken back off currency, as
    /// GetCheatGold does for gold.
    /// </summary>
    public void GetCheatSkinTokens(int amount, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.AddCheatSkinTokens(amount, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                Model.Rewards[Rewards.RewardsListType.Misc].Add(new CurrencyRewardItem() { type = GameCurrencyConstants.Token, Amount = amount });
                Model.currency[GameCurrencyConstants.Token] -= amount;
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Moves the Normal level by a relative step, clamped between the first and last entries of
    /// GameData.Levels. The experience to send is the target level's total minus the player's
    /// current total. For example, at level 5 with 900 experience, a step of 3 targets level 8. If
    /// level 8 needs 1200, 300 experience is sent. A negative step gives a negative amount.
    /// </summary>
    public void AddCheatLevel(int level, Action<DownloadResult, LocalPlayer> callback)
    {

        level = Mathf.Clamp(Model.levels[LocalPlayer.ExperienceType.Normal].level + level, GameData.Levels[0].level, GameData.Levels[GameData.Levels.Count - 1].level);
        int experienceNeeded = GameData.Levels.Find(x => x.level == level).experienceNeeded - Model.levels[LocalPlayer.ExperienceType.Normal].experienceNeeded;
        Server.AddCheatExperience(experienceNeeded, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Reports a finished match. On success it applies the server model and resets both leaderboard
    /// throttles so the next fetch goes to the server. It then updates the loss streak, raises the
    /// tournament and consumable events, reschedules notifications and updates the matches-played
    /// achievement.
    /// </summary>
    public void FinishGame(GameResults results, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.FinishMatch(results.gameID, GameData.ConvertBack(results.local), GameData.ConvertBack(results.remote), delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                globalLeaderBoardRefresh = DateTime.MinValue;
                localLeaderBoardRefresh = DateTime.MinValue;
                // A win resets the streak to 0; a loss adds one, so two losses followed by a third
                // give 3.
                Model.LostStreak = Model.WonLastGame ? 0 : Model.LostStreak + 1;
                FireOnTournamentChanged();
                FireOnConsumableAmountChanged();
                ManageLocalNotifications();
                GooglePlayAchievements.UpdatePlayXMatches(Model.TotalMatchesPlayed);
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Claims a one-time code. A code already in OneTimeClaimables makes no request and gets
    /// Failure with a null player instead of Model.
    /// </summary>
    public void ClaimOneTime(string code, Action<DownloadResult, LocalPlayer> callback)
    {
        if (!Model.OneTimeClaimables.Contains(code))
        {
            Server.ClaimOneTime(code, delegate(DownloadResult result, LocalPlayer localPlayer)
            {
                if (result == DownloadResult.Success)
                {
                    SetModel(localPlayer);
                }
                callback.SafeInvoke(result, Model);
            });
        }
        else
        {
            callback.SafeInvoke(DownloadResult.Failure, (LocalPlayer)null);
        }
    }

    /// <summary>
    /// Sets the tutorial step on the server. TutorialMatches is read before the request because
    /// Model is replaced in the callback. Model is reset to a new LocalPlayer before SetModel, so
    /// the merge in SetModel adds an empty profile rather than the old one and the server's state
    /// is taken as it comes.
    /// </summary>
    public void SetCheatTutorialStep(int step, Action<DownloadResult, LocalPlayer> callback)
    {

        int match = Model.TutorialMatches;
        Server.SetTutorial(step,
            delegate(DownloadResult result, LocalPlayer localPlayer)
            {
                if (result == DownloadResult.Success)
                {
                    Model = new LocalPlayer();
                    SetModel(localPlayer);
                    GameEvents.ABSkipTutorial(match);
                }
                callback.SafeInvoke(result, Model);
            });
    }

    /// <summary>
    /// Sends the skill selections only when SelectSkillOption has marked a change; otherwise it
    /// reports Success with no request. The flag is cleared only on a successful save, so a failed
    /// save can be retried.
    /// </summary>
    public void SaveSelectedSkills(TitanSelection selectedTitan, List<int> skillSelections, Action<DownloadResult, LocalPlayer> callback = null)
    {
        if (SkillSetChanged)
        {
            Server.SelectSkills(selectedTitan.Titan.titanData.ID, skillSelections, delegate(DownloadResult result, LocalPlayer localplayer)
            {
                if (result == DownloadResult.Success)
                {
                    SkillSetChanged = false;
                    SetModel(localplayer);
                }
                callback.SafeInvoke(result, Model);
            });
        }
        else
        {
            callback.SafeInvoke(DownloadResult.Success, Model);
        }
    }

    /// <summary>
    /// Sends the selected titan's deselected units and spells only when
    /// UnitAndSpellDeselectionChanged is set; otherwise it reports Success without a request.
    /// </summary>
    public void SaveDeselectedUnitsAndSpells(TitanSelection selectedTitan, Action<DownloadResult, LocalPlayer> callback = null)
    {

        if (UnitAndSpellDeselectionChanged)
        {
            Server.DeSelectUnitsAndSpells(selectedTitan.Titan.titanData.ID, selectedTitan.DeselectedUnits, selectedTitan.DeselectedSpells,
                delegate(DownloadResult result, LocalPlayer localplayer)
                {
                    if (result == DownloadResult.Success)
                    {
                        UnitAndSpellDeselectionChanged = false;
                        SetModel(localplayer);
                    }
                    callback.SafeInvoke(result, Model);
                });
        }
        else
        {
            callback.SafeInvoke(DownloadResult.Success, Model);
        }
    }

    /// <summary>
    /// Buys an outfit. After the server model is applied, the price is held as a negative Misc
    /// reward, like other purchases. The skins achievement counts owned skins whose ID is above
    /// zero across all owned titans.
    /// </summary>
    public void PurchaseOutfit(TitanData titanData, TitanSkinData skindata, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        Server.PurchaseOutfit(titanData.ID, skindata.skinID, currencyType, delegate(DownloadResult result, LocalPlayer localPlayer)
        {

            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                FireOnCurrencyChanged();
                FireOnTitanSelectionChanged();
                Model.currency[currencyType] += skindata.prices[currencyType];
                Model.Rewards[Rewards.RewardsListType.Misc].Add(new CurrencyRewardItem() { type = currencyType, Amount = -skindata.prices[currencyType] });
                int skinCount = Model.OwnedTitans.Values.SelectMany(titan => titan.OwnedSkins).Count(skin => skin.skin.skinID > 0);
                GooglePlayAchievements.UpdateNumberOfSkinsBought(skinCount);
                GameEvents.LogSpentEvent("Outfit", titanData.referenceName + " : " + skindata.skinID, currencyType.ToString(), "1", skindata.prices[currencyType].ToString());
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Buys an island unlock for a titan's skin. The unlock price is read from the owned skin entry
    /// before SetModel replaces Model. The cost is then held as a negative Misc reward, and an
    /// IslandUnlockRewardItem is queued under TitanRelated.
    /// </summary>
    public void PurchaseIslandUnlock(TitanData titanData, TitanSkinData skindata, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        Server.PurchaseIsland(titanData.ID, skindata.skinID, currencyType, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                // Find returns null if the titan does not own this skin, so the call needs the
                // skin to be in OwnedSkins.
                int cost = Model.OwnedTitans[titanData].OwnedSkins.Find(x => x.skin == skindata).UnlockPrice[currencyType];
                SetModel(localPlayer);
                FireOnCurrencyChanged();
                Model.currency[currencyType] += cost;
                Model.Rewards[Rewards.RewardsListType.Misc].Add(new CurrencyRewardItem() { type = currencyType, Amount = -cost });
                Model.Rewards[Rewards.RewardsListType.TitanRelated].Add(new IslandUnlockRewardItem() { TitanData = titanData, SkinData = skindata });
                GameEvents.LogSpentEvent("IslandUnlock", titanData.referenceName + " : " + skindata.skinID, currencyType.ToString(), "1", cost.ToString());
            }

            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Builds a map from titan ID to skin ID for each pair where the titan is owned, the skin is
    /// one of its owned skins, and the skin is not already selected. Other pairs are skipped. If
    /// nothing needs changing, it reports Success without a request.
    /// </summary>
    public void SelectOutfits(Dictionary<TitanData, TitanSkinData> skins, Action<DownloadResult, LocalPlayer> callback = null)
    {
        Dictionary<int, int> skinsToChange = new Dictionary<int, int>();
        foreach (KeyValuePair<TitanData, TitanSkinData> pair in skins)
        {
            if (Model.OwnedTitans.ContainsKey(pair.Key) && Model.OwnedTitans[pair.Key].SelectedSkinInfo.skin != pair.Value && Model.OwnedTitans[pair.Key].OwnedSkins.FindIndex(x => x.skin == pair.Value) > -1)
            {
                skinsToChange.Add(pair.Key.ID, pair.Value.skinID);
            }
        }
        if (skinsToChange.Count > 0)
        {
            Server.SelectOutfits(skinsToChange, delegate(DownloadResult result, LocalPlayer localPlayer)
            {
                if (result == DownloadResult.Success)
                {
                    SetModel(localPlayer);
                    FireOnTitanSelectionChanged();
                }
                callback.SafeInvoke(result, Model);
            });
        }
        else
        {
            callback.SafeInvoke(DownloadResult.Success, Model);
        }
    }

    /// <summary>
    /// Starts a match with the chosen ancient unit. On success both pending charge counters drop to
    /// zero, without sending those charges to the server.
    /// </summary>
    public void StartGame(AncientUnit ancient, Action<DownloadResult, LocalPlayer> callback = null)
    {

        Server.StartMatch(ancient.unitData.ID, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                UnpurchasedManaCharges = 0;
                UnpurhcasedTitanPower = 0;
                SetModel(localPlayer);
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Buys an ancient treasure box. The cost is held as a negative Misc reward after the server
    /// model is applied, and the spend is logged under the BundlePack category.
    /// </summary>
    public void PurchaseAncientTreasure(MysteryBoxShopBundle bundle, GameCurrencyConstants currencyType, Action<DownloadResult, LocalPlayer> callback = null)
    {
        Server.PurchaseAncientBox(bundle.ID, currencyType, delegate (DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                Model.currency[currencyType] += bundle.Cost[currencyType];
                Model.Rewards[Rewards.RewardsListType.Misc].Add(new CurrencyRewardItem() { Amount = -bundle.Cost[currencyType], type = currencyType });
                GameEvents.LogSpentEvent("BundlePack", bundle.LocalizedNameId, currencyType.ToString(), "1", bundle.Cost[currencyType].ToString());
                FireOnCurrencyChanged();
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Buys the next upgrade of an ancient unit. The gold cost is read from the upgrade entry at
    /// the selection's UpgradeLevel and held as a negative Misc reward. Upgrade entries with no
    /// Gold cost leave cost at 0, and that 0 is what gets logged. At UpgradeLevel 0 an
    /// AncientUnlockRewardItem is also queued, and the log names the level as UpgradeLevel + 1.
    /// </summary>
    public void PurchaseAncientUpgrade(AncientUnitSelection ancientUnitSelection, Action<DownloadResult, LocalPlayer> callback = null)
    {
        Server.PurchaseAncientUpgrade(ancientUnitSelection.unit.unitData.ID, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                FireOnAncientPropertiesChanged();
                int cost = 0;
                if (ancientUnitSelection.unit.metaData.upgrades[ancientUnitSelection.UpgradeLevel].Cost.ContainsKey(GameCurrencyConstants.Gold))
                {
                    cost = ancientUnitSelection.unit.metaData.upgrades[ancientUnitSelection.UpgradeLevel].Cost[GameCurrencyConstants.Gold];
                    Model.currency[GameCurrencyConstants.Gold] += cost;
                    Model.Rewards[Rewards.RewardsListType.Misc].Add(new CurrencyRewardItem() { type = GameCurrencyConstants.Gold, Amount = -cost});
                    FireOnCurrencyChanged();
                }
                if (ancientUnitSelection.UpgradeLevel == 0)
                {
                    Model.Rewards[Rewards.RewardsListType.AncientUpgrade].Add(new AncientUnlockRewardItem() { ancientUnit = ancientUnitSelection.unit });
                }

                GameEvents.LogSpentEvent("AncientUpgrade", ancientUnitSelection.unit.unitData.localizedName + ":" + (ancientUnitSelection.UpgradeLevel + 1), GameCurrencyConstants.Gold.ToString(), "1", cost.ToString());
                
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Loads the full profile from the server. On success it applies the model and reschedules
    /// local notifications.
    /// </summary>
    public void LoadUser(Action<DownloadResult, LocalPlayer> callback)
    {
        Server.GetPlayerInfo(delegate (DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                ManageLocalNotifications();
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Fetches the global leaderboard at most once per GameData.TournamentRefreshTime. While a
    /// request is in flight the refresh time is MaxValue, so overlapping calls get an immediate
    /// Success with the current Model instead of a second request. A failure empties the player
    /// list and sets MinValue, so the next call tries again.
    /// </summary>
    public void GetGlobalLeaderBoard(Action<DownloadResult, LocalPlayer> callback = null)
    {
        if (Server.ServerTime > globalLeaderBoardRefresh)
        {
            globalLeaderBoardRefresh = DateTime.MaxValue;
            Server.GetGlobalLeaderBoard(delegate(DownloadResult result, LeaderBoard leaderboard)
            {
                if (result == DownloadResult.Success)
                {
                    globalLeaderBoardRefresh = Server.ServerTime + GameData.TournamentRefreshTime;
                    Model.GlobalLeaderBoard = leaderboard;
                    FireOnGlobalLeaderBoardChanged();
                }
                else
                {
                    Model.GlobalLeaderBoard.Players.Clear();
                    globalLeaderBoardRefresh = DateTime.MinValue;
                }
                callback.SafeInvoke(result, Model);
            });
        }
        else
        {
            callback.SafeInvoke(DownloadResult.Success, Model);
        }
    }

    /// <summary>
    /// Same throttle as GetGlobalLeaderBoard, for the leaderboard of the player's country.
    /// </summary>
    public void GetLocalLeaderBoard(Action<DownloadResult, LocalPlayer> callback = null)
    {
        if (Server.ServerTime > localLeaderBoardRefresh)
        {
            localLeaderBoardRefresh = DateTime.MaxValue;
            Server.GetCountryLeaderBoard(Model.Country, delegate(DownloadResult result, LeaderBoard leaderboard)
            {
                if (result == DownloadResult.Success)
                {
                    localLeaderBoardRefresh = Server.ServerTime + GameData.TournamentRefreshTime;
                    Model.LocalLeaderBoard = leaderboard;
                    FireOnLocalLeaderBoardChanged();
                }
                else
                {
                    Model.LocalLeaderBoard.Players.Clear();
                    localLeaderBoardRefresh = DateTime.MinValue;
                }
                callback.SafeInvoke(result, Model);
            });
        }
        else
        {
            callback.SafeInvoke(DownloadResult.Success, Model);
        }
    }

    /// <summary>
    /// Reloads the profile the same way as LoadUser, and also raises the tournament event.
    /// </summary>
    public void UpdateTournament(Action<DownloadResult, LocalPlayer> callback)
    {
        Server.GetPlayerInfo(delegate (DownloadResult result, LocalPlayer localPlayer)
            {
                if (result == DownloadResult.Success)
                {
                    SetModel(localPlayer);
                    FireOnTournamentChanged();
                    ManageLocalNotifications();
                }
                callback.SafeInvoke(result, Model);
            });
    }


    /// <summary>
    /// Records a choice for one skill slot. It does nothing unless the index is below both
    /// GameData.Skills.Count and SkillUnlockedSoFar. First it pads SkillSelections with -1 up to
    /// the unlocked count: with 3 unlocked and 1 stored, two -1 entries are added. The dirty flag
    /// is OR-ed, so an unchanged choice never clears an earlier change.
    /// </summary>
    public void SelectSkillOption(int index, int selection)
    {
        if (index < GameData.Skills.Count && index < Model.SkillUnlockedSoFar)
        {
            for (int i = Model.SelectedTitan.SkillSelections.Count; i < Model.SkillUnlockedSoFar; i++)
            {
                Model.SelectedTitan.SkillSelections.Add(-1);
            }
            SkillSetChanged = Model.SelectedTitan.SkillSelections[index] != selection || SkillSetChanged;
            Model.SelectedTitan.SkillSelections[index] = selection;
        }
    }

    /// <summary>
    /// Claims the daily challenge reward, optionally the video variant. On success it applies the
    /// model, raises the challenge event and reschedules notifications.
    /// </summary>
    public void ClaimDailyChallengeReward(bool withVideo, Action<DownloadResult, LocalPlayer> callback)
    {
        Server.ClaimDailyChallengeReward(withVideo, delegate(DownloadResult result, LocalPlayer localPlayer)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(localPlayer);
                FireOnDailyChallengeChanged();
                ManageLocalNotifications();
            }
            callback.SafeInvoke(result, Model);
        });
    }

    /// <summary>
    /// Add returns false when the tip is already recorded, so a tip is sent once. A repeat gets
    /// Success without a request. The tip stays in TipsSeen even if the server call fails.
    /// </summary>
    public void AddSeenTip(string tip, Action<DownloadResult, LocalPlayer> callback = null)
    {
        if (Model.TipsSeen.Add(tip))
        {
            Server.AddSeenTip(tip, delegate(DownloadResult result, LocalPlayer localPlayer)
            {
                if (result == DownloadResult.Success)
                {
                    SetModel(localPlayer);
                }
                callback.SafeInvoke(result, Model);
            });
        }
        else
        {
            callback.SafeInvoke(DownloadResult.Success, Model);
        }
    }

    /// <summary>
    /// Sends the friend list to the server. On success it applies the model and raises the
    /// tournament event.
    /// </summary>
    public void UpdateFacebookFriends(List<string> friends, Action<DownloadResult, LocalPlayer> callback = null)
    {
        Server.UpdateFacebookFriends(friends,
            delegate(DownloadResult result, LocalPlayer localPlayer)
            {
                if (result == DownloadResult.Success)
                {
                    SetModel(localPlayer);
                    FireOnTournamentChanged();
                }
                callback.SafeInvoke(result, Model);
            });
    }

    /// <summary>
    /// An unchanged name skips the request and reports Success at once.
    /// </summary>
    public void UpdateName(string name, Action<DownloadResult, LocalPlayer> callback = null)
    {
        if (name != Model.Name)
        {
            Server.UpdateName(name, delegate(DownloadResult result, LocalPlayer localPlayer)
            {
                if (result == DownloadResult.Success)
                {
                    SetModel(localPlayer);
                    FireOnNameChanged();
                }
                callback.SafeInvoke(result, Model);
            });
        }
        else
        {
            callback.SafeInvoke(DownloadResult.Success, Model);
        }
    }

    public void LogOutOfGooglePlayGames()
    {
    }

    /// <summary>
    /// Pushes matches played, current level and bought-skin count to the achievements in one pass.
    /// The level comes from GameManager.instance.PlayerProfile.Model, not this Model.
    /// </summary>
    void UpdateAllGooglePlayAchievements()
    {
        GooglePlayAchievements.UpdatePlayXMatches(Model.TotalMatchesPlayed);
        GooglePlayAchievements.UpdateReachLevelX(GameData.GetCurrentLevel(GameManager.instance.PlayerProfile.Model.levels).level); 
        int boughtSkins = Model.OwnedTitans.Values.SelectMany(titan => titan.OwnedSkins).Count(skin => skin.skin.skinID > 0);
        GooglePlayAchievements.UpdateNumberOfSkinsBought(boughtSkins);
    }

    /// <summary>
    /// Unless the server state is OFFLINE, clears all local notifications and schedules them again.
    /// The tournament reminder (ID 0) goes off TimeUntilTournamentFinishedReminder before the end
    /// date, and only if more than that span is left. The daily challenge reminder (ID 1) is
    /// scheduled when the reward is not yet claimed. Its time is today's UTC date plus
    /// DailyChallengeReminderUTCTime, converted to local time and passed through
    /// GenerateNotificationTimeBasedonBounds.
    /// </summary>
    void ManageLocalNotifications()
    {
        if (Globals.serverState != Globals.ServerState.OFFLINE)
        {
            GameManager.instance.NotificationsManager.ClearLocalNotifications();
            if (Model.Tournament.EndDate - Server.ServerTime > GameData.TimeUntilTournamentFinishedReminder)
            {
                GameManager.instance.NotificationsManager.ScheduleLocalNotification(Model.Tournament.EndDate.Subtract(GameData.TimeUntilTournamentFinishedReminder), Strings.Get(StringID.NOTIFICATION_TOURNAMENT_24_TITLE), Strings.Get(StringID.NOTIFICATION_TOURNAMENT_24_TEXT), 0);
            }
            if (Model.DailyChallenge.state != DailyChallenge.DailyChallengeRewardState.Claimed)
            {
                GameManager.instance.NotificationsManager.ScheduleLocalNotification(GameData.GenerateNotificationTimeBasedonBounds(DateTime.UtcNow.Date.Add(GameData.DailyChallengeReminderUTCTime).ToLocalTime()), Strings.Get(StringID.NOTIFICATION_DAILYCHALLENGE_REMINDER_TITLE), Strings.Get(StringID.NOTIFICATION_DAILYCHALLENGE_REMINDER_TEXT), 1);
            }
        }
    }



#region IAP

    /// <summary>
    /// Created with the component. SetGameData and SetServer hand it the same data and server
    /// adapter as the base component.
    /// </summary>
    IAPManager inAppManager = new IAPManager();
    public IList<Purchase> UnfinishedPurchases { get { return inAppManager.UnfinishedPurchases; } }
    public override void SetGameData(GameData data)
    {
        base.SetGameData(data);
        inAppManager.SetGameData(data);
    }

    public override void SetServer(IServerAdapter server)
    {
        base.SetServer(server);
        inAppManager.SetServerAdapter(server);
    }

    /// <summary>
    /// Starts the store provider, then fetches products without bypass. Only the result goes back
    /// to the caller, and the products are dropped.
    /// </summary>
    public void InitializeInAps(Action<DownloadResult> callback)
    {
        inAppManager.InitializeProvider(delegate()
        {
            FetchProducts(delegate(DownloadResult result, ShopProducts products)
            {
                callback.SafeInvoke(result);
            }, false);
        });
    }

    public void FetchProducts(Action<DownloadResult, ShopProducts> callback, bool bypass = false)
    {
        inAppManager.FetchProducts(callback, bypass);
    }

    /// <summary>
    /// Buys a store product. On success the player returned by the store is applied. The product
    /// list event fires whatever the result. Unlike ResolveUnfinishedPurchases, the callback gets
    /// the player from the store response rather than the merged Model.
    /// </summary>
    public void Purchase(ShopProducts.IShopProduct shopitem, Action<DownloadResult, LocalPlayer> callback)
    {
        inAppManager.Purchase(shopitem, delegate(DownloadResult result, LocalPlayer player)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(player);
            }
            FireOnProductListChanged();
            callback.SafeInvoke(result, player);
        });
    }

    /// <summary>
    /// Retries purchases left unfinished, applies the resulting player on success, raises the
    /// product list event and passes Model to the callback.
    /// </summary>
    public void ResolveUnfinishedPurchases(Action<LocalPlayer> callback)
    {
        inAppManager.ResolveUnfinishedPurchases(delegate(DownloadResult result, LocalPlayer player)
        {
            if (result == DownloadResult.Success)
            {
                SetModel(player);
            }
            FireOnProductListChanged();
            callback.SafeInvoke(Model);
        });
    }

    /// <summary>
    /// Clears the stored unfinished purchases and raises the product list event so listeners see
    /// the shorter list.
    /// </summary>
    public void ClearUnfinishedPurchasesFromDisk()
    {
        inAppManager.ClearSaved();
        FireOnProductListChanged();
    }

    /// <summary>
    /// Passes the store's sandbox flag straight through to the IAPManager.
    /// </summary>
    public bool InAppSanboxMode
    {
        get { return inAppManager.SandBox; }
        set { inAppManager.SandBox = value; }
    }

#endregion
}
