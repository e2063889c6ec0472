/*
 * Maps reward items and icon requests to UI assets and fills NGUI widget groups with them. A
 * lazily created singleton holds the class, and a static method picks the sound clips for each
 * kind of reward. KAssetManager runs one batch of asset requests through an ActionQueue. The
 * caller enqueues loads inside a start delegate, and each loaded asset goes to a callback and is
 * cached for the rest of the batch. The batch ends by clearing the caches and calling a finish
 * delegate. The serializable list classes hold alternative slot groups set up in the inspector;
 * each Populate picks the group that best fits the data, switches the others off and fills the
 * chosen one slot by slot, and PopulateRewards loads reward prefabs through a fresh manager and
 * shows each with its sound wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class UIMappings
{
    /// <summary>
    /// Created on the first read of Instance and kept until ClearInstance sets it back to null.
    /// </summary>
    private static UIMappings instance;
    /// <summary>
    /// Private, so Instance is the only way to get an object of this class.
    /// </summary>
    private UIMappings() { }

    public static UIMappings Instance
    {
        // Builds the object on first access; later reads return the same object until
        // ClearInstance runs.
        get { if (instance == null) instance = new UIMappings(); return instance;} }

    /// <summary>
    /// Drops the shared object; the next read of Instance builds a new one.
    /// </summary>
    public static void ClearInstance()
    {
        instance = null;
    }

    /// <summary>
    /// Picks the sounds for a reward's animation. The checks use "is", so a subclass takes the
    /// first branch its base type matches, and the order of the checks decides which one. A null
    /// reward matches nothing and gets the bare wrapper at the end. So does a currency other than
    /// Token or Gold, or an upgrade type outside the four listed, unless a later check matches it.
    /// </summary>
    public static MysteryBoxItem.Wrapper GetRewardItemWrapper(RewardItem rewardItem)
    {
        // Each branch returns a new wrapper holding the reward. The clips are fetched from
        // GetMainMenuAudio at call time, and nothing is cached here.
        if (rewardItem is ConsumableRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
                moveToSounds =TitanAudioManager.GetMainMenuAudio().RewardPayout,
            };
        }
        // Ancient boxes set both a move-in clip and an open clip, while most rewards set only
        // moveToSounds.
        if (rewardItem is AncientBoxRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
                moveToSounds =TitanAudioManager.GetMainMenuAudio().AncientBoxMoveIn,
                openSounds =TitanAudioManager.GetMainMenuAudio().AncientBoxOpen,
            };
        }
        // Unlocks use the mystery-box opening clip for openSounds and the common payout clip for
        // the move.
        if (rewardItem is AncientUnlockRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
                openSounds =TitanAudioManager.GetMainMenuAudio().Open_Mystery_Box,
                moveToSounds =TitanAudioManager.GetMainMenuAudio().RewardPayout,
            };
        }
        if (rewardItem is AncientTokenRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
                moveToSounds =TitanAudioManager.GetMainMenuAudio().RewardPayout,
            };
        }
        // Token and Gold are tested separately but build identical wrappers with the payout clip.
        if (rewardItem is CurrencyRewardItem)
        {
            CurrencyRewardItem currencyRewardItem = (CurrencyRewardItem)rewardItem;
            if (currencyRewardItem.type == GameCurrencyConstants.Token)
            {
                return new MysteryBoxItem.Wrapper()
                {
                    rewardItem = rewardItem,
                    moveToSounds =TitanAudioManager.GetMainMenuAudio().RewardPayout,
                };
            }
            if (currencyRewardItem.type == GameCurrencyConstants.Gold)
            {
                return new MysteryBoxItem.Wrapper()
                {
                    rewardItem = rewardItem,
                    moveToSounds =TitanAudioManager.GetMainMenuAudio().RewardPayout,
                };
            }
        }
        // All four cases build the same payout wrapper, but each is listed on its own, so one
        // upgrade type can get a different clip by editing only its case.
        if (rewardItem is UpgradeRewardItem)
        {
            UpgradeRewardItem upgradeRewardItem = (UpgradeRewardItem)rewardItem;
            switch (upgradeRewardItem.type)
            {
                case UpgradeablesConstants.HitPoints:
                    return new MysteryBoxItem.Wrapper()
                    {
                        rewardItem = rewardItem,
                        moveToSounds =TitanAudioManager.GetMainMenuAudio().RewardPayout,
                    };
                case UpgradeablesConstants.Mana:
                    return new MysteryBoxItem.Wrapper()
                    {
                        rewardItem = rewardItem,
                        moveToSounds =TitanAudioManager.GetMainMenuAudio().RewardPayout,
                    };
                case UpgradeablesConstants.ManaChargeCapacity:
                    return new MysteryBoxItem.Wrapper()
                    {
                        rewardItem = rewardItem,
                        moveToSounds =TitanAudioManager.GetMainMenuAudio().RewardPayout,
                    };
                case UpgradeablesConstants.PowerChargeCapacity:
                    return new MysteryBoxItem.Wrapper()
                    {
                        rewardItem = rewardItem,
                        moveToSounds =TitanAudioManager.GetMainMenuAudio().RewardPayout,
                    };
            }
        }
        if (rewardItem is SkillRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
                moveToSounds = TitanAudioManager.GetMainMenuAudio().RewardPayout,
            };
        }
        // Level-up is the only branch that uses the Level_Up clip instead of the payout clip.
        if (rewardItem is LevelUpRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
                moveToSounds = TitanAudioManager.GetMainMenuAudio().Level_Up,
            };
        }
        if (rewardItem is XPRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
                moveToSounds = TitanAudioManager.GetMainMenuAudio().RewardPayout,
            };
        }
        if (rewardItem is BattlePointRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
                moveToSounds = TitanAudioManager.GetMainMenuAudio().RewardPayout,
            };
        }
        if (rewardItem is TutorialRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
                moveToSounds = TitanAudioManager.GetMainMenuAudio().RewardPayout,
            };
        }
        if (rewardItem is IslandUnlockRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
                moveToSounds = TitanAudioManager.GetMainMenuAudio().RewardPayout,
            };
        }
        // Tournament rewards keep the reward reference but set no sounds; the fallback wrapper
        // below has neither.
        if (rewardItem is TournamentRewardItem)
        {
            return new MysteryBoxItem.Wrapper()
            {
                rewardItem = rewardItem,
            };
        }
        // The wrapper returned here carries no reward and no sounds.
        return new MysteryBoxItem.Wrapper();
    }
    #region AssetManager
    /// <summary>
    /// Use this to cache multiple UIMapping Icons.. currently it has chaced the Icons for Titan Prefab and  Units
    /// </summary>
    public class KAssetManager
    {
        /// <summary>
        /// Shared by every manager. It is one hidden object, kept across scene loads, that runs the
        /// coroutines and delayed continuations for all loads.
        /// </summary>
        static MonoBehaviour CouroutineRunner;

        /// <summary>
        /// Per-manager holder caches. Each is filled on the first request and reused by later
        /// requests in the same batch until Dispose sets it to null.
        /// </summary>
        private UIOrbIconController spellIcons = null;
        private SkillIcons skillIcons = null;
        private UIOrbIconController ancientIcons = null;
        private UiMappingsUpgradeIcons upgradeIcons = null;
        /// <summary>
        /// Filled only when GetTitanPrefabAsync is called with enableTempCache set; otherwise each
        /// request loads the bundle asset again.
        /// </summary>
        private Dictionary<TitanData, TitanSkinController> titans = new Dictionary<TitanData, TitanSkinController>();
        /// <summary>
        /// For each titan, the unit clones keyed by unit ID. These are scene objects parented under
        /// the runner, so Dispose destroys them rather than only dropping them.
        /// </summary>
        private Dictionary<TitanData, Dictionary<int, ModelInfo>> units3D = new Dictionary<TitanData, Dictionary<int, ModelInfo>>();
        private Dictionary<TitanData, UIOrbIconController> titanUnitsIcons = new Dictionary<TitanData, UIOrbIconController>();
        private Dictionary<TitanData, UIOrbIconController> titanIcons = new Dictionary<TitanData, UIOrbIconController>();

        /// <summary>
        /// Holds the queued load steps. Each step receives a continuation and calls it after
        /// handing its asset to the caller's callback.
        /// </summary>
        ActionQueue queue = new ActionQueue();
        /// <summary>
        /// Managers are made only through GetAssets, which makes sure the shared runner exists
        /// first.
        /// </summary>
        private KAssetManager(Action<KAssetManager> start, Action callback)
        {
            // start runs synchronously, so every request it enqueues is already in the queue
            // before RunSequentially is called.
            start(this);
            queue.RunSequentially(() =>
            {
                // Dispose comes before the finish callback. By the time finish runs, the unit
                // clones are destroyed and the caches are empty, so a cached object should be used
                // inside its own callback.
                Dispose();
                callback.SafeInvoke();
            });
        }

        /// <summary>
        /// Describes one icon request for GetFilteredIcon: which holder to load and, for
        /// titan-specific kinds, which titan.
        /// </summary>
        [System.Serializable]
        public class IconFilter : ICustomSerializable
        {
            public IconTypes iconType;
            public TitanData titanData = new TitanData();

            /// <summary>
            /// Joins the titan ID and the enum name with no separator, so ID 12 with Units gives
            /// "12Units". The empty string makes the expression a string concatenation whatever
            /// ID's type is.
            /// </summary>
            public string GetIdentifier()
            {
                return titanData.ID + string.Empty + iconType;
            }
        }

        /// <summary>
        /// Each value selects one branch in GetFilteredIcon. Units, TitanIcons and Upgrades read
        /// the filter's titanData; the others ignore it.
        /// </summary>
        public enum IconTypes
        {
            Spells, Skills, Upgrades, Units, TitanIcons, Ancients
        }
        /// <summary>
        /// Prefab names for each reward type, looked up by the exact runtime type in
        /// GetRewardModelResource. Unlike the is checks in GetRewardItemWrapper, a subclass does
        /// not get its base type's entry, and a type not listed makes the lookup throw
        /// KeyNotFoundException. XP and battle-point rewards share one model.
        /// </summary>
        private static Dictionary<Type, string> RewardModelPaths = new Dictionary<Type, string>()
        {
                {typeof(XPRewardItem), "pouch01"},
                {typeof(BattlePointRewardItem), "pouch01"},
                {typeof(LevelUpRewardItem), "levelupReward"},
                {typeof(TutorialRewardItem), "tutroialFrame"},
                {typeof(SkillRewardItem), "SkillFrame"},
                {typeof(TournamentRewardItem), "tournamentReward"},
                {typeof(CurrencyRewardItem), "CurrencyMysteryReward"},
                {typeof(UpgradeRewardItem), "UpgradeMysteryReward"},
                {typeof(ConsumableRewardItem), "ConsumableMysteryReward"},
                {typeof(AncientBoxRewardItem), "AncientBoxMysteryReward"},
                {typeof(AncientTokenRewardItem), "AncientTokenMysteryBoxItem"},
                {typeof(AncientUnlockRewardItem), "AncientUnlockReward"},
                {typeof(IslandUnlockRewardItem), "IslandUnlockMysteryBoxReward"},
        };
        /// <summary>
        /// Creates the shared runner the first time, or again if Unity has destroyed it, since a
        /// destroyed Unity object compares equal to null. The new manager is not returned; callers
        /// reach it only through the start delegate.
        /// </summary>
        public static void GetAssets(Action<KAssetManager> start, Action finish = null)
        {
           
            if (CouroutineRunner == null)
            {
                // DontDestroyOnLoad keeps the runner, and any unit clones parented under it, alive
                // across scene changes.
                var coroutineListner = new GameObject("KAssetManager");
                GameObject.DontDestroyOnLoad(coroutineListner);
                CouroutineRunner = coroutineListner.AddComponent<RunnerBehaviour>();
            }
            new KAssetManager(start, finish);
        }

        /// <summary>
        /// An empty component whose only job is to give the runner a MonoBehaviour to start
        /// coroutines on.
        /// </summary>
        private class RunnerBehaviour : MonoBehaviour { }

        /// <summary>
        /// Queued step: answers from the per-titan cache or loads the titan's icon prefab from its
        /// asset bundle. For a reference name "Abc", the bundle is "abcpack" and the asset is
        /// "Abc_Icons"; only the bundle name is lowercased.
        /// </summary>
        public void GetTitanUnitsIconsAsync(TitanData titan, Action<UIOrbIconController> callback)
        {
            queue.AddAction((action) =>
            {
                if (titanUnitsIcons.ContainsKey(titan))
                {
                    callback.SafeInvoke(titanUnitsIcons[titan]);
                    action();
                }
                else
                {
                    var unitRequest = Singleton<AssetBundles.UnityAssetBundleManager>.instance.LoadAssetAsync(titan.referenceName.ToLower() + "pack", titan.referenceName + "_Icons", typeof(GameObject));
                    // The request runs as a coroutine on the shared runner. The continuation below
                    // waits until the request yields a non-null asset, and only then does the step
                    // call action.
                    CouroutineRunner.StartCoroutine(unitRequest);
                    CouroutineRunner.DelayUntilCondition(() => unitRequest.GetAsset<GameObject>() != null, () =>
                    {
                        // The stored value is the UIOrbIconController on the loaded asset itself,
                        // not on an instance, so every caller receives the same shared component.
                        titanUnitsIcons.Add(titan, unitRequest.GetAsset<GameObject>().GetComponent<UIOrbIconController>());
                        callback.SafeInvoke(titanUnitsIcons[titan]);
                        action();
                    });

                }
            });
        }
        /// <summary>
        /// The load inside this step is a direct call with no waiting. The result still reaches the
        /// caller through the queue and callback, in queue order.
        /// </summary>
        public void GetAncientIconsAsync(Action<UIOrbIconController> callback)
        {
            queue.AddAction((action) =>
            {
                if (ancientIcons != null)
                {
                    callback.SafeInvoke(ancientIcons);
                    action();
                }
                else
                {
                    // GetComponent is called on whatever LoadPrefabForType returns, so the cached
                    // holder is that object's own component, shared with every caller in this
                    // batch.
                    ancientIcons = Resource.LoadPrefabForType<UIOrbIconController>(Resource.AncientOrbControllerSubFolder).GetComponent<UIOrbIconController>();
                    callback.SafeInvoke(ancientIcons);
                    action();
                }
            });
        }
        public void GetSkillIconsAsync(Action<SkillIcons> callback)
        {
            queue.AddAction((action) =>
            {
                if (skillIcons != null)
                {
                    callback.SafeInvoke(skillIcons);
                    action();
                }
                else
                {
                    // Null is passed as the subfolder, while the spell and ancient loaders pass a
                    // named subfolder constant.
                    skillIcons = Resource.LoadPrefabForType<SkillIcons>(null).GetComponent<SkillIcons>();
                    callback.SafeInvoke(skillIcons);
                    action();
                }
            });
        }
        public void GetSpellIconsAsync(Action<UIOrbIconController> callback)
        {
            queue.AddAction((action) =>
            {
                if (spellIcons != null)
                {
                    callback.SafeInvoke(spellIcons);
                    action();
                }
                else
                {
                    spellIcons = Resource.LoadPrefabForType<UIOrbIconController>(Resource.SpellOrbControllerSubFolder).GetComponent<UIOrbIconController>();
                    callback.SafeInvoke(spellIcons);
                    action();
                }
            });
        }

        public void GetUpgradeIconsAsync(Action<UiMappingsUpgradeIcons> callback)
        {
            queue.AddAction((action) =>
            {
                if (upgradeIcons != null)
                {
                    callback.SafeInvoke(upgradeIcons);
                    action();
                }
                else
                {
                    // Loads from a fixed Resources path and casts straight to GameObject. If the
                    // path loads nothing, the cast yields null and GetComponent throws a
                    // NullReferenceException inside the step.
                    upgradeIcons = ((GameObject)Resources.Load("Seltalio/Prefabs/BuildingBlocks/Misc/UpgradeIcons")).GetComponent<UiMappingsUpgradeIcons>();
                    callback.SafeInvoke(upgradeIcons);
                    action();
                }
            });
        }

        /// <summary>
        /// enableTempCache decides whether the loaded TitanSkinController is kept for this batch;
        /// without it, every request loads again. For reference name "Abc", the bundle is "abcpack"
        /// and the asset is "Abc_prefab".
        /// </summary>
        public void GetTitanPrefabAsync(TitanData titanData, Action<TitanSkinController> callback, bool enableTempCache = false)
        {
            queue.AddAction((action) =>
            {
                if (!titans.ContainsKey(titanData))
                {
                    var ab = Singleton<AssetBundles.UnityAssetBundleManager>
                           .instance.LoadAssetAsync(titanData.referenceName.ToLower() + "pack", titanData.referenceName + "_prefab", typeof(GameObject));

                    // Waits on the request's IsDone. Once it is done, the asset is read and its
                    // TitanSkinController is taken.
                    CouroutineRunner.DelayUntilCondition(() => ab.IsDone(), () =>
                    {
                        var titanWar = ab.GetAsset<GameObject>().GetComponent<TitanSkinController>();
                        if (enableTempCache)
                        {
                            titans.Add(titanData, titanWar);
                        }
                        callback.SafeInvoke(titanWar);
                        action();
                    });
                }
                else
                {
                    // The cached controller is switched on only while the callback runs and
                    // switched off afterwards. It stays inactive between requests, and a callback
                    // that keeps a reference will later see it inactive.
                    titans[titanData].gameObject.SetActive(true);
                    callback.SafeInvoke(titans[titanData]);
                    titans[titanData].gameObject.SetActive(false);
                    action();
                }
            });
        }

        /// <summary>
        /// Uses the same bundle and asset names as GetTitanUnitsIconsAsync but caches in
        /// titanIcons. When both are requested for a titan, both caches hold the same asset's
        /// component.
        /// </summary>
        public void GetTitanIconAsync(TitanData titanData, Action<UIOrbIconController> callback)
        {
            queue.AddAction((action) =>
            {
                if (titanIcons.ContainsKey(titanData))
                {
                    callback.SafeInvoke(titanIcons[titanData]);
                    action();
                }
                else
                {

                    var unitRequest = Singleton<AssetBundles.UnityAssetBundleManager>
                        .instance.LoadAssetAsync(titanData.referenceName.ToLower() + "pack", titanData.referenceName + "_Icons", typeof(GameObject));
                    CouroutineRunner.StartCoroutine(unitRequest);

                    CouroutineRunner.DelayUntilCondition(() => unitRequest.GetAsset<GameObject>() != null, () =>
                  {
                      titanIcons.Add(titanData, unitRequest.GetAsset<GameObject>().GetComponent<UIOrbIconController>());
                      callback.SafeInvoke(titanIcons[titanData]);
                      action();
                  });
                }
            });
        }

        /// <summary>
        /// Loads the titan's units prefab: for reference "Abc", the bundle is "abcpack" and the
        /// asset is "abc_units", both lowercased. Only the requested unit is cloned and cached, so
        /// asking for a second unit of the same titan loads and instantiates the whole prefab
        /// again.
        /// </summary>
        public void GetTitan3dUnitsAsync(TitanData titanData, UnitData unit, Action<ModelInfo> callback)
        {
            queue.AddAction((action) =>
            {
                if (units3D.ContainsKey(titanData) && units3D[titanData].ContainsKey(unit.ID))
                {
                    callback.SafeInvoke(units3D[titanData][unit.ID]);
                    action();
                }
                else
                {

                    var unitRequest = Singleton<AssetBundles.UnityAssetBundleManager>
                        .instance.LoadAssetAsync(titanData.referenceName.ToLower() + "pack", titanData.referenceName.ToLower() + "_units", typeof(GameObject));
                    CouroutineRunner.StartCoroutine(unitRequest);

                    CouroutineRunner.DelayUntilCondition(() => unitRequest.GetAsset<GameObject>() != null, () =>
                    {
                        // The whole units prefab is instantiated so its ModelInfo children can be
                        // searched. This temporary copy is destroyed at the end of the step.
                        var preInstance = GameObject.Instantiate(unitRequest.GetAsset<GameObject>());
                        var modelInfos = preInstance.GetComponentsInChildren<ModelInfo>().ToList();

                        if (!units3D.ContainsKey(titanData))
                        {
                            units3D.Add(titanData, new Dictionary<int, ModelInfo>());
                        }
                        // Matches ModelInfo.modelID against the unit's ID; with several matches,
                        // Find takes the first in GetComponentsInChildren order. Since
                        // includeInactive is not set, only ModelInfo components on active objects
                        // are found.
                        var modelinfo = modelInfos.Find(x => x.modelID == unit.ID);
                        // When no child matches, the callback is not invoked but action still
                        // runs, so the queue moves on and the caller gets no answer for this unit.
                        if (modelinfo != null)
                        {
                            // AddChild clones the matched child under the runner, so the clone
                            // survives when the temporary copy is destroyed. The clone is hidden
                            // at once and reaches the callback inactive.
                            units3D[titanData].Add(unit.ID, NGUITools.AddChild(CouroutineRunner.gameObject, modelinfo.gameObject).GetComponent<ModelInfo>());
                            units3D[titanData][unit.ID].gameObject.SetActive(false);
                            callback.SafeInvoke(units3D[titanData][unit.ID]);
                        }

                        GameObject.Destroy(preInstance);
                        action();
                    });
                }
            });
        }

        /// <summary>
        /// Not queued itself. It dispatches to one of the queued loaders by filter type and
        /// forwards the result as the common base type; each IconTypes value has a case.
        /// </summary>
        public void GetFilteredIcon(IconFilter filter, Action<UIAbstractOrbIconController> callback)
        {
            switch (filter.iconType)
            {
                case IconTypes.Skills:
                    {
                        GetSkillIconsAsync((icons1) => { callback.SafeInvoke(icons1); });
                        break;
                    }
                case IconTypes.Spells:
                    {
                        GetSpellIconsAsync((icons1) => { callback.SafeInvoke(icons1); });
                        break;
                    }
                case IconTypes.Ancients:
                    {
                        GetAncientIconsAsync((icons1) => { callback.SafeInvoke(icons1); });
                        break;
                    }
                case IconTypes.TitanIcons:
                    {
                        GetTitanIconAsync(filter.titanData, (icons1) => { callback.SafeInvoke(icons1); });
                        break;
                    }
                case IconTypes.Units:
                    {
                        GetTitanUnitsIconsAsync(filter.titanData, (icons1) => { callback.SafeInvoke(icons1); });
                        break;
                    }
                case IconTypes.Upgrades:
                    {
                        // Selectedtitan is written on the shared upgrade holder just before the
                        // callback. With two Upgrades filters in one batch, each callback sees its
                        // own titan while it runs, and the last request's titan is what remains
                        // afterwards.
                        GetUpgradeIconsAsync((icons1) =>
                        {
                            icons1.Selectedtitan = filter.titanData;
                            callback.SafeInvoke(icons1);
                        });
                        break;
                    }
            }
        }
        /// <summary>
        /// Queued step: looks up the prefab name by the reward's exact type, loads it through
        /// Resource.LoadPrefabForType and hands back its MysteryBoxItem. A null reward throws on
        /// GetType, and the manager caches nothing here.
        /// </summary>
        public void GetRewardModelResource(RewardItem rewarditem, Action<MysteryBoxItem> callback)
        {
            queue.AddAction((action) =>
            {
                var spellreferencePrefab = Resource.LoadPrefabForType<MysteryBoxItem>(RewardModelPaths[rewarditem.GetType()]).GetComponent<MysteryBoxItem>();
                callback.SafeInvoke(spellreferencePrefab);
                action();
            });
        }
        /// <summary>
        /// Clears every cache. Only the unit clones are destroyed, because this manager created
        /// them as scene objects; the other entries come straight from the loaders and are only
        /// dropped.
        /// </summary>
        void Dispose()
        {
            titanUnitsIcons.Clear();
            spellIcons = null;
            skillIcons = null;
            upgradeIcons = null;
            ancientIcons = null;

            titanIcons.Clear();
            titans.Clear();
            foreach (var titan in units3D)
            {
                foreach (var titanUnits in titan.Value)
                {
                    GameObject.Destroy(titanUnits.Value.gameObject);//kill the dublicated instance
                }
            }
            units3D.Clear();
        }
    }
    #endregion

    #region ScriptBinding
    /// <summary>
    /// Wraps a list in a serializable class so a list of lists can show in Unity's inspector, which
    /// does not serialize nested lists directly.
    /// </summary>
    [Serializable]
    public class SerializableList<T>
    {
        [SerializeField]
        public List<T> List = new List<T>();
    }
    /// <summary>
    /// Holds alternative groups of sprite slots, for example one group laid out for two items and
    /// another for four. Populate leaves exactly one group showing.
    /// </summary>
    [Serializable]
    public class ListOfSpriteList : SerializableList<ListOfSpriteList.SpriteList>
    {
        [Serializable]
        public class SpriteList : SerializableList<UISprite>
        {
        }
        /// <summary>
        /// Picks a group by walking List in order. An exact size match wins at once; otherwise the
        /// largest group seen so far is kept, and the walk stops at the first new largest that is
        /// bigger than the data. With groups of 2, 4 and 6 slots and 3 rewards, 2 is kept, then 4
        /// replaces it and ends the walk, so 4 slots show 3 sprites and the last slot is hidden.
        /// Order matters: with 6 listed before 3, the 6 group is chosen for 3 items.
        /// </summary>
        public void Populate(List<RewardItem> rewardItems)
        {
            // Starts from an empty group, so an empty List leaves nothing to show; any non-empty
            // group beats it on the first size test.
            SpriteList spriteList = new SpriteList();
            foreach (var item in List)
            {
                // A null list throws at this first Count read. The dictionary overloads instead
                // replace null with an empty dictionary.
                if (item.List.Count == rewardItems.Count)
                {
                    spriteList = item;
                    break;
                }
                // With more items than the largest group, the walk ends on that group and the
                // extra items are not shown. For example, 8 rewards over groups of 2, 4 and 6 fill
                // the 6.
                if (item.List.Count > spriteList.List.Count)
                {
                    spriteList = item;
                    if (spriteList.List.Count > rewardItems.Count)
                        break;
                }

            }
            // Every other group is switched off, found by reference comparison, so afterwards only
            // the chosen group is visible.
            foreach (var spriteGroup in List)
            {
                if (spriteGroup != spriteList)
                {
                    for (int i = 0; i < spriteGroup.List.Count; i++)
                    {
                        spriteGroup.List[i].enabled = false;
                    }
                }
            }
            for (int k = 0; k < spriteList.List.Count; k++)
            {
                // Slots past the data are disabled, so a group larger than the data never shows
                // leftovers from an earlier call.
                if (k < rewardItems.Count)
                {
                    spriteList.List[k].enabled = true;
                    spriteList.List[k].spriteName = rewardItems[k].SpriteName;
                    // Any scale change made by MakePixelPerfect is undone by restoring the saved
                    // localScale, so only its other adjustments, such as size, remain.
                    var localScale = spriteList.List[k].transform.localScale;
                    spriteList.List[k].MakePixelPerfect();
                    spriteList.List[k].transform.localScale = localScale;
                }
                else
                {
                    spriteList.List[k].enabled = false;
                }
            }
        }
        /// <summary>
        /// Same selection and filling as the reward overload, except that each slot takes its
        /// sprite name straight from the string list.
        /// </summary>
        public void Populate(List<string> spriteIcons)
        {

            SpriteList spriteList = new SpriteList();
            foreach (var item in List)
            {
                if (item.List.Count == spriteIcons.Count)
                {
                    spriteList = item;
                    break;
                }
                if (item.List.Count > spriteList.List.Count)
                {
                    spriteList = item;
                    if (spriteList.List.Count > spriteIcons.Count)
                        break;
                }

            }
            foreach (var spriteGroup in List)
            {
                if (spriteGroup != spriteList)
                {
                    for (int i = 0; i < spriteGroup.List.Count; i++)
                    {
                        spriteGroup.List[i].enabled = false;
                    }
                }
            }
            for (int k = 0; k < spriteList.List.Count; k++)
            {
                if (k < spriteIcons.Count)
                {
                    spriteList.List[k].enabled = true;
                    spriteList.List[k].spriteName = spriteIcons[k];
                    var localScale = spriteList.List[k].transform.localScale;
                    spriteList.List[k].MakePixelPerfect();
                    spriteList.List[k].transform.localScale = localScale;
                }
                else
                {
                    spriteList.List[k].enabled = false;
                }
            }
        }
        /// <summary>
        /// Icons for currencies: each shown slot gets the icon of one dictionary key; the amounts
        /// are not used here.
        /// </summary>
        public void Populate(Dictionary<GameCurrencyConstants, int> currencyItems)
        {
            // A null dictionary counts as empty. Every group but the chosen one is switched off,
            // and the chosen group's slots, if any, are all disabled.
            currencyItems = currencyItems ?? new Dictionary<GameCurrencyConstants, int>();
            SpriteList spriteList = new SpriteList();
            foreach (var item in List)
            {
                if (item.List.Count == currencyItems.Count)
                {
                    spriteList = item;
                    break;
                }
                if (item.List.Count > spriteList.List.Count)
                {
                    spriteList = item;
                    if (spriteList.List.Count > currencyItems.Count)
                        break;
                }

            }
            foreach (var spriteGroup in List)
            {
                if (spriteGroup != spriteList)
                {
                    for (int i = 0; i < spriteGroup.List.Count; i++)
                    {
                        spriteGroup.List[i].enabled = false;
                    }
                }
            }
            // Slot k shows key k in the dictionary's enumeration order. The label overload uses
            // the same order, so giving both the same unchanged dictionary keeps icons and amounts
            // lined up.
            var keys = currencyItems.Keys.ToList();
            for (int k = 0; k < spriteList.List.Count; k++)
            {
                if (k < keys.Count)
                {
                    spriteList.List[k].enabled = true;
                    // The sprite name comes from the currency's Properties().IconName.
                    spriteList.List[k].spriteName = keys[k].Properties().IconName;
                    var localScale = spriteList.List[k].transform.localScale;
                    spriteList.List[k].MakePixelPerfect();
                    spriteList.List[k].transform.localScale = localScale;
                }
                else 
                {
                    spriteList.List[k].enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Applies the same group selection as the sprite lists to NGUI labels.
    /// </summary>
    [Serializable]
    public class ListOfLabelList : SerializableList<ListOfLabelList.LabelList>
    {
        [Serializable]
        public class LabelList : SerializableList<UILabel>
        {
        }
        /// <summary>
        /// formatedString goes to string.Format with the amount as argument 0, so "x{0}" turns an
        /// amount of 5 into "x5"; the default shows the bare amount.
        /// </summary>
        public void Populate(List<RewardItem> rewardItems,string formatedString="{0}")
        {
            LabelList labeList = new LabelList();
            foreach (var item in List)
            {
                if (item.List.Count == rewardItems.Count)
                {
                    labeList = item;
                    break;
                }
                if (item.List.Count > labeList.List.Count)
                {
                    labeList = item;
                    if (labeList.List.Count > rewardItems.Count)
                        break;
                }

            }
            foreach (var spriteGroup in List)
            {
                if (spriteGroup != labeList)
                {
                    for (int i = 0; i < spriteGroup.List.Count; i++)
                    {
                        spriteGroup.List[i].enabled = false;
                    }
                }
            }
            for (int k = 0; k < labeList.List.Count; k++)
            {
                if (k < rewardItems.Count)
                {
                    labeList.List[k].enabled = true;
                    labeList.List[k].text = string.Format(formatedString, rewardItems[k].Amount);
                    var localScale = labeList.List[k].transform.localScale;
                    labeList.List[k].MakePixelPerfect();
                    labeList.List[k].transform.localScale = localScale;
                }
                else
                {
                    labeList.List[k].enabled = false;
                }
            }
        }

        /// <summary>
        /// Shows one amount per currency, filling and hiding slots the same way as the other
        /// overloads.
        /// </summary>
        public void Populate(Dictionary<GameCurrencyConstants, int> currencyItems)
        {
            currencyItems = currencyItems ?? new Dictionary<GameCurrencyConstants, int>();

            LabelList labeList = new LabelList();
            foreach (var item in List)
            {
                if (item.List.Count == currencyItems.Count)
                {
                    labeList = item;
                    break;
                }
                if (item.List.Count > labeList.List.Count)
                {
                    labeList = item;
                    if (labeList.List.Count > currencyItems.Count)
                        break;
                }

            }
            foreach (var spriteGroup in List)
            {
                if (spriteGroup != labeList)
                {
                    for (int i = 0; i < spriteGroup.List.Count; i++)
                    {
                        spriteGroup.List[i].enabled = false;
                    }
                }
            }
            var keys = currencyItems.Keys.ToList();
            for (int k = 0; k < labeList.List.Count; k++)
            {
                if (k < keys.Count)
                {
                    labeList.List[k].enabled = true;
                    // Each label shows the amount for key k with plain ToString and no format
                    // string, unlike the reward overload.
                    labeList.List[k].text = currencyItems[keys[k]].ToString();
                    var localScale = labeList.List[k].transform.localScale;
                    labeList.List[k].MakePixelPerfect();
                    labeList.List[k].transform.localScale = localScale;
                }
                else
                {
                    labeList.List[k].enabled = false;
                }
            }
        }

    }
    /// <summary>
    /// Groups of buttons. Each slot holds a button with its icon and price label, and all three are
    /// switched together.
    /// </summary>
    [Serializable]
    public class ListOfButtonList : SerializableList<ListOfButtonList.ButtonList>
    {
        [Serializable]
        public class ButtonList : SerializableList<ButtonInfo>
        {
        }
        [Serializable]
        public class ButtonInfo
        {
            public UIButton button;
            public UISprite icon;
            public UILabel priceLabel;
        }

        /// <summary>
        /// Fills buttons with currency prices and returns only the filled slots, in key order. The
        /// list is empty when the dictionary is null or empty.
        /// </summary>
        public List<ButtonInfo> Populate(Dictionary<GameCurrencyConstants, int> currencyItems, Action<GameCurrencyConstants, int> onClick)
        {
            currencyItems = currencyItems ?? new Dictionary<GameCurrencyConstants, int>();
            ButtonList buttonList = new ButtonList();
            foreach (var item in List)
            {
                if (item.List.Count == currencyItems.Count)
                {
                    buttonList = item;
                    break;
                }
                if (item.List.Count > buttonList.List.Count)
                {
                    buttonList = item;
                    if (buttonList.List.Count > currencyItems.Count)
                        break;
                }
            }
            foreach (var buttonGroup in List)
            {
                if (buttonGroup != buttonList)
                {
                    for (int i = 0; i < buttonGroup.List.Count; i++)
                    {
                        // Hidden buttons lose their click handler as well as being deactivated, so
                        // a button reused later carries no handler from an earlier call.
                        UIEventListener.Get(buttonGroup.List[i].button.gameObject).onClick = null;
                        buttonGroup.List[i].button.gameObject.SetActive(false);
                        buttonGroup.List[i].icon.enabled = false;
                        buttonGroup.List[i].priceLabel.enabled = false;
                    }
                }
            }
            var keys = currencyItems.Keys.ToList();
            var buttons = new List<ButtonInfo>(keys.Count);
            for (int k = 0; k < buttonList.List.Count; k++)
            {
                {
                    var buttonInfo = buttonList.List[k];
                    if (k < keys.Count)
                    {
                        // key and value are declared inside the loop, so each click handler
                        // captures its own pair: clicking slot 1 reports the currency and amount
                        // of key 1.
                        var key = keys[k];
                        var value = currencyItems[key];
                        // Assigning onClick replaces any earlier handler on this button instead of
                        // adding to it.
                        UIEventListener.Get(buttonInfo.button.gameObject).onClick = (GameObject go) =>
                        {
                            // The amount is copied when the buttons are filled, so later changes
                            // to the dictionary do not reach the handler.
                            onClick.SafeInvoke(key, value);
                        };
                        buttonInfo.button.gameObject.SetActive(true);
                        buttonInfo.icon.enabled = true;
                        buttonInfo.icon.spriteName = key.Properties().IconName;
                        buttonInfo.priceLabel.enabled = true;
                        buttonInfo.priceLabel.text = value.ToString();
                        buttons.Add(buttonInfo);
                    }
                    else
                    {
                        UIEventListener.Get(buttonInfo.button.gameObject).onClick = null;
                        buttonInfo.button.gameObject.SetActive(false);
                        buttonInfo.icon.enabled = false;
                        buttonInfo.priceLabel.enabled = false;
                    }
                }
            }

            return buttons;
        }
    }

    /// <summary>
    /// Icon-and-price pairs, filled from reward items rather than currency keys.
    /// </summary>
    [Serializable]
    public class ListOfPriceAndIconList : SerializableList<ListOfPriceAndIconList.PriceAndIconsList>
    {
        [Serializable]
        public class PriceAndIconsList : SerializableList<PricesAndIcon>
        {
        }
        [Serializable]
        public class PricesAndIcon
        {
            public UISprite icon;
            public UILabel priceLabel;
        }
        /// <summary>
        /// Returns the filled pairs in reward order. A null list throws, as in the other list-based
        /// overloads.
        /// </summary>
        public List<PricesAndIcon> Populate(List<RewardItem> rewarditems)
        {
            PriceAndIconsList priceAndiconList = new PriceAndIconsList();
            foreach (var item in List)
            {
                if (item.List.Count == rewarditems.Count)
                {
                    priceAndiconList = item;
                    break;
                }
                if (item.List.Count > priceAndiconList.List.Count)
                {
                    priceAndiconList = item;
                    if (priceAndiconList.List.Count > rewarditems.Count)
                        break;
                }
            }
            foreach (var priceAndIconGroup in List)
            {
                if (priceAndIconGroup != priceAndiconList)
                {
                    for (int i = 0; i < priceAndIconGroup.List.Count; i++)
                    {
                        priceAndIconGroup.List[i].icon.enabled = false;
                        priceAndIconGroup.List[i].priceLabel.enabled = false;
                    }
                }
            }
            var info = new List<PricesAndIcon>(rewarditems.Count);
            for (int i = 0; i < priceAndiconList.List.Count; i++)
            {
                var priceAndIcon = priceAndiconList.List[i];

                if (i < rewarditems.Count)
                {
                    priceAndIcon.icon.enabled = true;
                    priceAndIcon.icon.spriteName = rewarditems[i].SpriteName;
                    priceAndIcon.priceLabel.enabled = true;
                    // The price label shows Amount with plain ToString; this overload takes no
                    // format string.
                    priceAndIcon.priceLabel.text = rewarditems[i].Amount.ToString();
                    info.Add(priceAndIcon);
                }
                else
                {
                    priceAndIcon.icon.enabled = false;
                    priceAndIcon.priceLabel.enabled = false;
                }

            }
            return info;
        }
    }
    /// <summary>
    /// Groups of anchor objects. Each anchor receives a child object, and instances records what
    /// this code has placed under each anchor.
    /// </summary>
    [Serializable]
    public class ListOfGameObjectList : SerializableList<ListOfGameObjectList.GaemObjecttList>
    {
        [Serializable]
        public class GaemObjecttList : SerializableList<GameObject>
        {
            /// <summary>
            /// Runtime record of the objects placed under this group's anchors, one per index. It
            /// is filled by code, not set in the inspector.
            /// </summary>
            [HideInInspector]
            public List<GameObject> instances = new List<GameObject>();
        }

        /// <summary>
        /// Shows reward models under the chosen group's anchors. It destroys the instances of other
        /// groups, then starts a KAssetManager batch that loads one model per reward. Each anchor
        /// keeps or replaces what it already holds, and each model is shown with the sound wrapper
        /// from GetRewardItemWrapper. The callback receives the shown items from the batch's finish
        /// step.
        /// </summary>
        public void PopulateRewards(List<RewardItem> rewardItems, Action<List<MysteryBoxItem>> callback = null)
        {
            GaemObjecttList iconLocation = new GaemObjecttList();
            foreach (var item in List)
            {
                if (item.List.Count == rewardItems.Count)
                {
                    iconLocation = item;
                    break;
                }
                if (item.List.Count > iconLocation.List.Count)
                {
                    iconLocation = item;
                    if (iconLocation.List.Count > rewardItems.Count)
                        break;
                }

            }
            foreach (var gameObjectsGroup in List)
            {
                if (gameObjectsGroup != iconLocation)
                {
                    for (int i = 0; i < gameObjectsGroup.instances.Count; i++)
                    {
                        
                        // Other groups' objects are destroyed, not hidden. Their entries are set
                        // to null while the list keeps its length, so later calls can refill the
                        // same indices.
                        GameObject.Destroy(gameObjectsGroup.instances[i]);//remove all other instances
                        gameObjectsGroup.instances[i] = null;
                    }
                }
            }
            // Collected in the order models are shown. Slots without a reward add nothing, so the
            // list can be shorter than the group.
            var mysteryBoxItems = new List<MysteryBoxItem>(iconLocation.List.Count);
            iconLocation.instances.Capacity = iconLocation.List.Count;

            KAssetManager.GetAssets((manager) =>
            {
                // For each anchor, keeps the existing child when its name equals the new
                // resource's name and otherwise destroys it, then creates a child from the
                // resource if the anchor is empty. Showing the same reward type at the same index
                // again keeps the object, while a different type or no reward removes it.
                Action<int, GameObject> InstantiateResource = (index, resource) =>
                {
                    if (iconLocation.instances[index] != null)
                    {
                        if (resource == null || iconLocation.instances[index].name != resource.name)
                        {
                            GameObject.Destroy(iconLocation.instances[index]);
                            iconLocation.instances[index] = null;
                        }
                    }
                    if (resource != null && iconLocation.instances[index] == null)
                    {
                        var instance = NGUITools.AddChild(iconLocation.List[index].gameObject, resource);
                        // The clone's name is set to the resource's name so the name test above
                        // can recognise it on the next call.
                        instance.name = resource.name;
                        iconLocation.instances[index] = instance;
                        // Puts the whole model on the anchor's layer, so it is drawn by whichever
                        // camera renders that layer.
                        instance.SetLayerRecursively(iconLocation.List[index].layer);
                    }
                    if (iconLocation.instances[index] != null)
                    {
                        var mysteryBoxItem = iconLocation.instances[index].GetComponent<MysteryBoxItem>();
                        mysteryBoxItems.Add(mysteryBoxItem);
                        // Show is called for every kept or new object, so a reused model replays
                        // with the new reward's wrapper.
                        mysteryBoxItem.Show(GetRewardItemWrapper(rewardItems[index]), null);
                    }
                };

                for (int index = 0; index < iconLocation.List.Count; index++)
                {
                    // instances may be shorter than the group on first use. It is padded with
                    // nulls so index lookups in InstantiateResource stay in range.
                    if (iconLocation.instances.Count <= index)
                    {
                        iconLocation.instances.Add(null);
                    }
                    if (index < rewardItems.Count)
                    {
                        // index is copied into index1 so each queued callback uses its own slot. A
                        // for-loop variable is shared across iterations, so capturing index
                        // directly would give every callback the final value.
                        int index1 = index;
                        manager.GetRewardModelResource(rewardItems[index1], (item) => { InstantiateResource(index1, item.gameObject); });
                    }
                    else
                    {
                        // Slots past the rewards are handled at once inside start, not through the
                        // queue, so leftover objects are destroyed before any model loads.
                        InstantiateResource(index, null);
                    }
                }
            }, () =>
            {
                // Runs after Dispose has cleared the batch's caches. The reward models are
                // instances under anchors, not cache entries, so they remain.
                callback.SafeInvoke(mysteryBoxItems);
            });
        }
        /// <summary>
        /// Places existing objects under the chosen group's anchors instead of creating new ones.
        /// Objects in other groups are hidden, not destroyed, and every group's instances record is
        /// cleared first, so afterwards instances lists only the objects given here.
        /// </summary>
        public void Populate(List<GameObject> gameObjects)
        {
            GaemObjecttList iconLocation = new GaemObjecttList();
            foreach (var item in List)
            {
                if (item.List.Count == gameObjects.Count)
                {
                    iconLocation = item;
                    break;
                }
                if (item.List.Count > iconLocation.List.Count)
                {
                    iconLocation = item;
                    if (iconLocation.List.Count > gameObjects.Count)
                        break;
                }

            }
            foreach (var gameObjectsGroup in List)
            {
                if (gameObjectsGroup != iconLocation)
                {
                    for (int i = 0; i < gameObjectsGroup.instances.Count; i++)
                    {
                        // The implicit bool test skips null entries and objects Unity has already
                        // destroyed.
                        if (gameObjectsGroup.instances[i])
                            gameObjectsGroup.instances[i].SetActive(false);
                    }
                }
                gameObjectsGroup.instances.Clear();

            }
            iconLocation.instances.Capacity = gameObjects.Count;
            // Stops at whichever list runs out first; objects beyond the group's anchor count are
            // left where they are and are not recorded.
            for (int i = 0; i < gameObjects.Count && i < iconLocation.List.Count; i++)
            {
                iconLocation.instances.Add(gameObjects[i]);
                gameObjects[i].SetActive(true);
                // Setting parent this way keeps the world position, so local position, rotation
                // and scale are reset afterwards to sit each object exactly on its anchor.
                gameObjects[i].transform.parent = iconLocation.List[i].transform;
                gameObjects[i].transform.localPosition = UnityEngine.Vector3.zero;
                gameObjects[i].transform.localRotation = UnityEngine.Quaternion.identity;
                gameObjects[i].transform.localScale = UnityEngine.Vector3.one;
            }
        }

        /// <summary>
        /// Same placement as the GameObject overload, but taking each component's gameObject, so
        /// instances records GameObjects for both overloads.
        /// </summary>
        public void Populate<T>(List<T> components) where T:Component
        {
            GaemObjecttList iconLocation = new GaemObjecttList();
            foreach (var item in List)
            {
                if (item.List.Count == components.Count)
                {
                    iconLocation = item;
                    break;
                }
                if (item.List.Count > iconLocation.List.Count)
                {
                    iconLocation = item;
                    if (iconLocation.List.Count > components.Count)
                        break;
                }

            }
            foreach (var gameObjectsGroup in List)
            {
                if (gameObjectsGroup != iconLocation)
                {
                    for (int i = 0; i < gameObjectsGroup.instances.Count; i++)
                    {
                        if (gameObjectsGroup.instances[i])
                            gameObjectsGroup.instances[i].SetActive(false);
                    }
                }
                gameObjectsGroup.instances.Clear();

            }
            iconLocation.instances.Capacity = components.Count;
            for (int i = 0; i < components.Count && i < iconLocation.List.Count; i++)
            {
                iconLocation.instances.Add(components[i].gameObject);
                components[i].gameObject.SetActive(true);
                components[i].transform.parent = iconLocation.List[i].transform;
                components[i].transform.localPosition = UnityEngine.Vector3.zero;
                components[i].transform.localRotation = UnityEngine.Quaternion.identity;
                components[i].transform.localScale = UnityEngine.Vector3.one;
            }
        }
    }
    #endregion
}
