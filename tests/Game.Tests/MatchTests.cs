// The match against the computer (flow, cards, mana, its end) and what happens in it (units,
// cannons, spells, abilities, conditions), from the program's start through the lobby's StartGame.
using System;
using System.IO;
using System.Linq;
using Seltalio.Titan.Service.DTO.CoreGame;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
    /// <summary>
    /// Every test starts a match through StartMatch, which goes straight to the lobby's StartGame
    /// instead of tapping Play and Select, and mostly calls InterfaceIngame and the network
    /// controllers directly. Event handlers are always removed in finally blocks, because the test
    /// run shares one engine.
    /// </summary>
    public class MatchTests {
        /// <summary>
        /// This is the UnitManager singleton, used here for OnUnitDeath and for allActiveUnits.
        /// </summary>
        static UnitManager Units { get { return Singleton<UnitManager>.instance; } }

        /// <summary>A player who has finished the tutorial and holds two charges of each, from the
        /// main menu into a match through the lobby's StartGame; the computer only plays if asked.</summary>
        static void StartMatch(bool computerPlays = false) {
            string dir = GameRun.TutorialDonePlayer(save => {
                save["ManaCharges"] = 2;
                // Two charges of each let the potion and power test check that one use leaves the
                // profile at 1.
                save["PowerCharges"] = 2;
            });
            GameRun.Start(dir, 8f, TextWriter.Null);
            // PushScreen's callback calls StartGame on the lobby with a new, default
            // AncientUnitSelection, in place of the Select tap that EffectsTests uses.
            UIController.instance.screenManager.PushScreen<LobbyScreen>(lobby => lobby.StartGame(new AncientUnitSelection()));
            Assert.True(RunUntil(() => PlayerManager.instance != null && Singleton<GameSceneController>.instance.isInSession, 20f));
            Assert.True(RunUntil(() => Computer.orbManager.GetOrbPool(OrbType.Unit).hand.All(o => o != null), 1f));
            // If BattleEnded is not called, the computer plays on its own, as the whole-match test
            // needs.
            if (!computerPlays) Computer.aiController.BattleEnded();
        }

        /// <summary>Waits until the card is ready and paid for and plays it; a card not in the hand
        /// is drawn first.</summary>
        static bool Play(PlayerController player, OrbType type, int orbID, int lane) {
            // Draw does nothing if the card is already in the hand, because its loop stops as soon
            // as every ID is present.
            Draw(player, type, orbID);
            Orb orb = InHand(player, type, orbID);
            // The && means ActivateOrb is tried only if the card became playable within 20 s, so a
            // card that never gets ready returns false.
            return RunUntil(() => orb.CanOrbBeActivated(), 20f) && InterfaceIngame.ActivateOrb(player, orb.handIndex, type, orbID, lane);
        }

        [Fact]
        public void AWholeMatchAgainstTheComputerEndsWithAWinnerAndReturnsToTheMainMenu() {
            GameResults results = null;
            int computerCards = 0;
            Action<GameResults> over = r => results = r;
            // Only the computer's plays are counted (isLocal false). The local side plays nothing
            // in this test.
            Action<bool, OrbType, int> played = (isLocal, type, id) => computerCards += isLocal ? 0 : 1;
            InGameEvents.OnGameOver += over;
            InGameEvents.OnOrbActivated += played;
            try {
                StartMatch(computerPlays: true);
                // The match runs until OnGameOver fires, for up to 180 s of game time.
                Assert.True(RunUntil(() => results != null, 180f));
            } finally {
                InGameEvents.OnGameOver -= over;
                InGameEvents.OnOrbActivated -= played;
            }
            Assert.True(computerCards > 0);
            // With only the computer playing, it must win, and the local village's health must be
            // at 0 or below.
            Assert.Equal(Computer.playerID, PlayerManager.GetWinnerID());
            Assert.True(Local.stats.GetStatValue(PlayerStatType.Health) <= 0);
            Assert.Same(Local.playerResult, results.local);

            // The MainMenu scene is loaded from CleanUp's callback, and 1 s later it is the active
            // scene.
            Singleton<TitanConnector>.instance.CleanUp(() => SceneManager.LoadScene("MainMenu"));
            Engine.Run(1f);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void CardsAreDealtAfterTheirCoolDownAndPlayedOnlyWithManaOnALaneTheyMayUse() {
            StartMatch();
            CoreGameSettingsData settings = InterfaceStaticData.gameSettings;
            OrbPool units = Local.orbManager.GetOrbPool(OrbType.Unit);
            Assert.True(RunUntil(() => units.hand.All(o => o != null), 1f));
            Assert.All(units.hand, o => Assert.False(o.CanOrbBeActivated()));
            // The 0.1 s of slack allows for the time that passed between the deal and this check.
            Assert.True(units.hand.All(o => o.readyTime >= Now + settings.firstOrbCoolDown - 0.1));
            Assert.True(RunUntil(() => units.hand.All(o => o.readyTime <= Now), settings.firstOrbCoolDown + 1f));

            // Too little mana (spent on the cheap cards first), or a lane the card may not use (no
            // lane, a spell without targets): refused, nothing spent.
            Orb dear = null;
            // The loop runs up to 40 times. Each pass looks for a unit or spell card that costs
            // more than the mana left, and while there is none, plays the cheapest playable unit
            // card on lane 0 or waits 0.2 s. Lane 1 stays empty of units for the spell check
            // below.
            for (int i = 0; i < 40 && dear == null; i++) {
                int left = Local.stats.GetStatValue(PlayerStatType.Mana);
                dear = units.hand.Concat(Local.orbManager.GetOrbPool(OrbType.Spell).hand).FirstOrDefault(o => o != null && o.cost > left);
                Orb cheap = units.hand.Where(o => o != null && o.CanOrbBeActivated()).OrderBy(o => o.cost).FirstOrDefault();
                if (dear == null && cheap != null) InterfaceIngame.ActivateOrb(Local, cheap.handIndex, OrbType.Unit, cheap.orbID, 0);
                else if (dear == null) Engine.Run(0.2f);
            }
            Assert.NotNull(dear);
            int mana = Local.stats.GetStatValue(PlayerStatType.Mana);
            Assert.False(InterfaceIngame.ActivateOrb(Local, dear.handIndex, dear.orbType, dear.orbID, 1));
            Orb any = units.hand.First(o => o != null);
            // Lane 7 is outside lanes 0 to 2, so the card is refused on the lane alone. Neither
            // refusal spends mana.
            Assert.False(InterfaceIngame.ActivateOrb(Local, any.handIndex, OrbType.Unit, any.orbID, 7));
            Assert.Equal(mana, Local.stats.GetStatValue(PlayerStatType.Mana));

            // Mana rises by one every manaRegenTime.
            Engine.Run(settings.manaRegenTime);
            Assert.Equal(mana + 1, Local.stats.GetStatValue(PlayerStatType.Mana));

            // A spell that needs targets (a freeze enemies, a heal friends) has none on lane 1.
            Orb needy = Local.orbManager.GetOrbPool(OrbType.Spell).hand.First(o => ((UnitSpellData)o.data).requiresTargets);
            Assert.True(RunUntil(() => needy.CanOrbBeActivated(), 10f));
            mana = Local.stats.GetStatValue(PlayerStatType.Mana);
            Assert.False(InterfaceIngame.ActivateOrb(Local, needy.handIndex, OrbType.Spell, needy.orbID, 1));
            Assert.Equal(mana, Local.stats.GetStatValue(PlayerStatType.Mana));
            // After the refusal, the same card object is still in the hand.
            Assert.Same(needy, InHand(Local, OrbType.Spell, needy.orbID));

            // A played card costs its mana; its slot gets the next card, playable after the cool-down.
            Orb played = units.hand.First(o => o != null);
            Assert.True(RunUntil(() => played.CanOrbBeActivated(), 10f));
            mana = Local.stats.GetStatValue(PlayerStatType.Mana);
            Assert.True(InterfaceIngame.ActivateOrb(Local, played.handIndex, OrbType.Unit, played.orbID, 1));
            Assert.Equal(mana - played.cost, Local.stats.GetStatValue(PlayerStatType.Mana));
            // One step lets the emptied slot be refilled. The new card's readyTime is checked
            // against Now plus unitOrbCoolDown to one decimal place.
            Engine.Step();
            Orb next = units.hand[played.handIndex];
            Assert.NotSame(played, next);
            Assert.Equal(Now + settings.unitOrbCoolDown, next.readyTime, 1);
            Assert.False(InterfaceIngame.ActivateOrb(Local, next.handIndex, OrbType.Unit, next.orbID, 1));
        }

        [Fact]
        public void ManaPotionAndTitanPowerSpendAChargeAndCoolDown() {
            StartMatch();
            CoreGameSettingsData settings = InterfaceStaticData.gameSettings;
            // Each special card first waits its own cooldown.
            Assert.Equal(settings.titanPowerCoolDown - settings.manaPotionCoolDown, Local.titanPowerReadyTime - Local.manaPotionReadyTime, 1);
            int potionEvents = 0, powerEvents = 0;
            Action<bool, bool> potion = (l, f) => potionEvents++, power = (l, f) => powerEvents++;
            InGameEvents.OnManaCrystalUsed += potion;
            InGameEvents.OnTitanPowerUsed += power;
            try {
                Assert.True(RunUntil(() => Local.CanActivateManaPotion(), 40f));
                int mana = Local.stats.GetStatValue(PlayerStatType.Mana), charges = Local.stats.GetStatValue(PlayerStatType.ManaPotion);
                InterfaceIngame.ActivateManaPotion();
                Assert.Equal(charges - 1, Local.stats.GetStatValue(PlayerStatType.ManaPotion));
                // The potion adds manaPotionEffect, capped at the player's maxMana. For example, 8
                // + 5 with a cap of 10 gives 10.
                Assert.Equal(Math.Min(mana + settings.manaPotionEffect, Local.settings.maxMana), Local.stats.GetStatValue(PlayerStatType.Mana));
                Assert.Equal(Now + settings.manaPotionCoolDown, Local.manaPotionReadyTime, 1);

                // The titan power (Knight's Wrath) needs enemies: the computer's card is played by the same path.
                Assert.True(RunUntil(() => Local.CanActivateTitanPower(), 40f));
                int enemyID = Computer.orbManager.GetOrbPool(OrbType.Unit).hand[0].orbID;
                // The computer's first unit card is played through the same Play helper as local
                // cards. Its unit is then found on lane 1.
                Assert.True(Play(Computer, OrbType.Unit, enemyID, 1));
                UnitController enemy = Spawned(Computer, enemyID, 1);
                int health = enemy.health;
                charges = Local.stats.GetStatValue(PlayerStatType.TitanPower);
                InterfaceIngame.ActivateTitanPower();
                Assert.Equal(charges - 1, Local.stats.GetStatValue(PlayerStatType.TitanPower));
                Assert.Equal(Now + settings.titanPowerCoolDown, Local.titanPowerReadyTime, 1);
                Engine.Run(0.5f);
                // Half a second after the power, the enemy has lost exactly 1 health.
                Assert.Equal(health - 1, enemy.health);
                // The save's two charges of each show as 1 left in the profile's Consumables after
                // one use of each.
                Assert.Equal(1, GameManager.instance.PlayerProfile.Model.Consumables[ConsumableConstants.ManaCharge]);
                Assert.Equal(1, GameManager.instance.PlayerProfile.Model.Consumables[ConsumableConstants.PowerCharge]);
            } finally {
                InGameEvents.OnManaCrystalUsed -= potion;
                InGameEvents.OnTitanPowerUsed -= power;
            }
            // Each event fired exactly once, for the one potion use and the one power use.
            Assert.Equal(1, potionEvents);
            Assert.Equal(1, powerEvents);
        }

        [Fact]
        public void HandleGameOverNamesTheOtherPlayerAsWinner() {
            StartMatch();
            GameResults results = null;
            Action<GameResults> over = r => results = r;
            InGameEvents.OnGameOver += over;
            try {
                // The player ID given is the one that lost, and the other player becomes the
                // winner. OnGameOver fires inside this call, which is why results is set with no
                // engine step.
                NetworkSingleTon<GameNetworkController>.instance.HandleGameOver(Computer.playerID, GameStateType.Lose);
            } finally {
                InGameEvents.OnGameOver -= over;
            }
            Assert.Equal(Local.playerID, PlayerManager.GetWinnerID());
            Assert.NotNull(results);
            Assert.True(Singleton<GameSceneController>.instance.isGameEnded);
            Orb card = Local.orbManager.GetOrbPool(OrbType.Unit).hand[0];
            Engine.Run(2f);
            // Two seconds after the end, a card that was in the hand can no longer be played.
            Assert.False(InterfaceIngame.ActivateOrb(Local, card.handIndex, OrbType.Unit, card.orbID, 1));
        }

        [Fact]
        public void AUnitCardPutsItsUnitsOnItsLaneTheyTakeTheCannonWhichFiresAndHitTheVillage() {
            StartMatch();
            int unitID = Local.orbManager.GetOrbPool(OrbType.Unit).hand[0].orbID;
            Assert.True(Play(Local, OrbType.Unit, unitID, 2));
            UnitController unit = Spawned(Local, unitID, 2);
            // The unit appears within 0.5 of lane 2's position at 0.
            Assert.True(Vector3.Distance(LaneManager.instance.GetLane(2).GetLanePosition(0f, true), unit.transform.position) < 0.5f);

            CannonController cannon = Singleton<CannonManager>.instance.GetCannon(2);
            // The unit first takes lane 2's cannon, for up to 30 s, and then moves on within 1 s.
            Assert.True(RunUntil(() => cannon.cannonOwner == Local, 30f));
            Assert.True(RunUntil(() => unit.state == UnitState.Move, 1f));
            int health = Computer.stats.GetStatValue(PlayerStatType.Health);
            Assert.True(RunUntil(() => Computer.stats.GetStatValue(PlayerStatType.Health) < health, 3f));
            // The village loses exactly the cannon's Damage stat, cast to int.
            Assert.Equal(health - (int)cannon.stats.GetStatValue(DestructibleStatType.Damage), Computer.stats.GetStatValue(PlayerStatType.Health));
            // The cannon's shots would hit the same village: it goes back to no side.
            NetworkSingleTon<CannonNetworkController>.instance.NeutralizeCannon(cannon.networkID);

            int damage = -1, expected = 0, lost = 0;
            // The first village reach records the damage it reports and the unit's VillageDamage
            // stat at that same moment.
            Action<bool, int, int> reached = (isLocal, id, d) => {
                if (damage < 0) { damage = d; expected = (int)unit.stats.GetStatValue(DestructibleStatType.VillageDamage); }
            };
            // The first health change on the computer's side after that reach is stored as a
            // positive loss. The delta comes in negative.
            Action<bool, int, int> hit = (isLocal, delta, lane) => lost = !isLocal && damage > 0 && lost == 0 ? -delta : lost;
            InGameEvents.OnUnitReachVillage += reached;
            InGameEvents.OnHealthChange += hit;
            try {
                Assert.True(RunUntil(() => lost > 0, 30f));
            } finally {
                InGameEvents.OnUnitReachVillage -= reached;
                InGameEvents.OnHealthChange -= hit;
            }
            Assert.Equal(expected, damage);
            Assert.Equal(damage, lost);
            // After hitting the village, the unit is back in its pool.
            Assert.True(unit.isInPool);
        }

        [Fact]
        public void TwoOpposingUnitsMeetAndOneDies() {
            StartMatch();
            // The spearman shoots arrows from its reach; the other side's first card fights as its data says.
            int enemyID = Computer.orbManager.GetOrbPool(OrbType.Unit).hand[0].orbID;
            // Card 2 is the spearman, and both units go on lane 1.
            Assert.True(Play(Local, OrbType.Unit, 2, 1));
            Assert.True(Play(Computer, OrbType.Unit, enemyID, 1));
            UnitController mine = Spawned(Local, 2, 1), theirs = Spawned(Computer, enemyID, 1);
            UnitController dead = null;
            float firstHitFrom = 0f;
            // Only the first death on lane 1 is kept. The ?? operator keeps any death already
            // recorded.
            UnitManager.EventHandler died = u => dead = dead ?? (u.laneID == 1 ? u : null);
            Units.OnUnitDeath += died;
            Assert.True(RunUntil(() => {
                if (firstHitFrom == 0f && theirs.health < theirs.maxHealth)
                    firstHitFrom = Vector3.Distance(mine.transform.position, theirs.transform.position);
                return dead != null;
            }, 40f));
            // A first hit from more than 2 apart shows the spearman struck from range, before the
            // two units met.
            Assert.True(firstHitFrom > 2f);
            Assert.Contains(dead, new[] { mine, theirs });
            Assert.True(dead.isInPool && dead.health == 0);
        }

        [Fact]
        public void AFreezeStopsUnitsForItsDurationAndTheBoulderDamagesUnitsOnItsLane() {
            StartMatch();
            // The freeze is drawn and paid for before the enemy comes.
            Draw(Local, OrbType.Spell, 2);
            Assert.True(RunUntil(() => InHand(Local, OrbType.Spell, 2).CanOrbBeActivated(), 20f));
            int enemyID = Computer.orbManager.GetOrbPool(OrbType.Unit).hand[0].orbID;
            Assert.True(Play(Computer, OrbType.Unit, enemyID, 1));
            UnitController enemy = Spawned(Computer, enemyID, 1);
            Assert.True(Play(Local, OrbType.Spell, 2, 1));
            Engine.Step();
            float laneT = enemy.laneT;
            // laneT stays fixed for 2.8 s and has grown 0.5 s later, so the freeze ends between
            // 2.8 and 3.3 s after it is cast.
            Engine.Run(2.8f);
            Assert.Equal(laneT, enemy.laneT);
            Engine.Run(0.5f);
            Assert.True(enemy.laneT > laneT);

            int health = enemy.health;
            Assert.True(Play(Local, OrbType.Spell, 1, 1));
            // Spell card 1 on the enemy's lane takes exactly 2 health within 10 s.
            Assert.True(RunUntil(() => enemy.health == health - 2, 10f));
        }

        [Fact]
        public void AnOnTickAbilityFiresAndAnAuraReachesFriendsOnItsLaneOnly() {
            StartMatch();
            // The giant's aura: friends on its lane deal 1.5 times their damage. The spearman heals
            // friends on its lane every 2 seconds.
            Draw(Local, OrbType.Unit, 3, 2);
            Assert.True(Play(Local, OrbType.Unit, 3, 1));
            Assert.NotNull(Spawned(Local, 3, 1));
            Assert.True(Play(Local, OrbType.Unit, 2, 1));
            UnitController spearman = Spawned(Local, 2, 1);
            double spawned = spearman.abilityController.lastTimeActivated[0];
            Engine.Run(4.5f);
            // The last activation has moved at least 4 s past the one recorded at spawn, which
            // means two 2 s ticks within the 4.5 s.
            Assert.True(spearman.abilityController.lastTimeActivated[0] >= spawned + 4);

            // Whichever unit card comes next is the friend on another lane.
            int other = Local.orbManager.GetOrbPool(OrbType.Unit).hand.First(o => o != null).orbID;
            Assert.True(Play(Local, OrbType.Unit, other, 2));
            UnitController friendElsewhere = Spawned(Local, other, 2);
            // GetStatValue with false is read as the base value. On lane 1, the spearman's damage
            // is 1.5 times that base, to three decimal places.
            Assert.Equal(1.5f * spearman.stats.GetStatValue(DestructibleStatType.Damage, false), spearman.stats.GetStatValue(DestructibleStatType.Damage), 3);
            // The unit on lane 2 gets no change from the aura.
            Assert.Equal(friendElsewhere.stats.GetStatValue(DestructibleStatType.Damage, false), friendElsewhere.stats.GetStatValue(DestructibleStatType.Damage));
        }

        [Fact]
        public void StatConditionsAddThenMultiplyExpireOnNetworkTimeAndReachTheirAuraTargets() {
            StartMatch();
            Assert.True(Play(Local, OrbType.Unit, 1, 1));
            UnitController unit = Spawned(Local, 1, 1);
            float damage = unit.stats.GetStatValue(DestructibleStatType.Damage);
            unit.conditions.AddCondition(new DestructibleStatCondition((SpellData)null, 10f, false, 1f, DestructibleStatType.Damage,
                PlayerTargetType.None, LaneTargetType.None, false, null, StatBlendMode.Add));
            unit.conditions.AddCondition(new DestructibleStatCondition((SpellData)null, 2f, false, 2f, DestructibleStatType.Damage,
                PlayerTargetType.None, LaneTargetType.None, false, null, StatBlendMode.Multiply));
            // The Add condition applies before the Multiply, whatever order they were added in.
            // For example, with a base damage of 3, this gives (3 + 10) × 2 = 26, not 3 × 2 + 10 =
            // 16.
            Assert.Equal((damage + 10f) * 2f, unit.stats.GetStatValue(DestructibleStatType.Damage));
            double end = Now + 1;
            // The wait is measured in network time, and the extra step lets the expiry of the 1 s
            // condition take effect. Only the ×2 is then left, and 1.1 s later that one expires
            // too.
            Assert.True(RunUntil(() => Now > end, 2f));
            Engine.Step();
            Assert.Equal(damage * 2f, unit.stats.GetStatValue(DestructibleStatType.Damage));
            Engine.Run(1.1f);
            Assert.Equal(damage, unit.stats.GetStatValue(DestructibleStatType.Damage));

            // Auras: Enemy on every lane reaches the enemy on another lane, not friends; Friendly on its lane reaches itself only here.
            int enemyID = Computer.orbManager.GetOrbPool(OrbType.Unit).hand[0].orbID;
            Assert.True(Play(Computer, OrbType.Unit, enemyID, 0));
            UnitController enemy = Spawned(Computer, enemyID, 0);
            Assert.True(Play(Local, OrbType.Unit, Local.orbManager.GetOrbPool(OrbType.Unit).hand[0].orbID, 2));
            // The friend is the last local unit on lane 2. The conditioned unit is on lane 1 and
            // the enemy on lane 0.
            UnitController friend = Units.allActiveUnits.Last(u => u.player == Local && u.laneID == 2);
            unit.conditions.AddCondition(new DestructibleStatCondition((SpellData)null, 0.5f, false, 10f, DestructibleStatType.AttackSpeed,
                PlayerTargetType.Enemy, LaneTargetType.All, false, null, StatBlendMode.Multiply));
            unit.conditions.AddCondition(new DestructibleStatCondition((SpellData)null, 3f, false, 10f, DestructibleStatType.Range,
                PlayerTargetType.Friendly, LaneTargetType.Targeted, false, null, StatBlendMode.Add));
            // change is the difference between the value read with conditions and the value read
            // with false.
            Func<UnitController, DestructibleStatType, float> change = (u, stat) => u.stats.GetStatValue(stat) - u.stats.GetStatValue(stat, false);
            // A ×0.5 multiply changes attack speed by -0.5 times its base. For example, a base of
            // 2 gives 1, a change of -1.
            Assert.Equal(-0.5f * enemy.stats.GetStatValue(DestructibleStatType.AttackSpeed, false), change(enemy, DestructibleStatType.AttackSpeed), 3);
            Assert.Equal(0f, change(unit, DestructibleStatType.AttackSpeed));
            Assert.Equal(0f, change(friend, DestructibleStatType.AttackSpeed));
            // The +3 Range reaches the unit itself, but not the friend on lane 2 or the enemy.
            Assert.Equal(3f, change(unit, DestructibleStatType.Range));
            Assert.Equal(0f, change(friend, DestructibleStatType.Range));
            Assert.Equal(0f, change(enemy, DestructibleStatType.Range));
        }
    }
}
