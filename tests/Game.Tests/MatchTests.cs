// The match against the computer (flow, cards, mana, its end) and what happens in it (units,
// cannons, spells, abilities, conditions), from the program's start through the lobby's StartGame.
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Seltalio.Titan.Service.DTO.CoreGame;
using UnityEngine;
using UnityEngine.Headless;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    public class MatchTests {
        static PlayerController Local { get { return PlayerManager.GetLocalPlayer(); } }
        static PlayerController AI { get { return PlayerManager.GetAIPlayer(); } }
        static double Now { get { return NetworkSingleTon<TimeManager>.instance.networkTime; } }
        static UnitManager Units { get { return Lanveren<UnitManager>.instance; } }

        /// <summary>A player who has finished the tutorial and holds two charges of each, from the
        /// main menu into a match through the lobby's StartGame; the computer only plays if asked.</summary>
        static void StartMatch(bool computerPlays = false) {
            string dir = GameRun.TutorialDonePlayer();
            string file = Path.Combine(dir, "offline_player.json");
            JObject save = JObject.Parse(File.ReadAllText(file));
            save["ManaCharges"] = 2;
            save["PowerCharges"] = 2;
            File.WriteAllText(file, save.ToString());
            GameRun.Start(dir, 8f, TextWriter.Null);
            UIController.instance.screenManager.PushScreen<LobbyScreen>(lobby => lobby.StartGame(new AncientUnitSelection()));
            Assert.True(RunUntil(() => PlayerManager.instance != null && Lanveren<GameSceneController>.instance.isInSession, 20f));
            if (!computerPlays) AI.aiController.BattleEnded();
        }

        static bool RunUntil(Func<bool> done, float seconds) {
            for (float t = 0; t < seconds && !done(); t += Time.deltaTime) Engine.Step();
            return done();
        }

        static Orb InHand(PlayerController player, OrbType type, int orbID) {
            return player.orbManager.GetOrbPool(type).hand.FirstOrDefault(o => o != null && o.orbID == orbID);
        }

        /// <summary>Waits until the card is ready and paid for and plays it; a unit card not in the
        /// hand is drawn by playing the hand's other unit cards on lane 0 first.</summary>
        static bool Play(PlayerController player, OrbType type, int orbID, int lane) {
            for (int i = 0; i < 4 && InHand(player, type, orbID) == null; i++) {
                Orb other = player.orbManager.GetOrbPool(type).hand.First(o => o != null);
                RunUntil(() => other.CanOrbBeActivated(), 20f);
                InterfaceIngame.ActivateOrb(player, other.handIndex, type, other.orbID, 0);
                Engine.Step();
            }
            Orb orb = InHand(player, type, orbID);
            return RunUntil(() => orb.CanOrbBeActivated(), 20f) && InterfaceIngame.ActivateOrb(player, orb.handIndex, type, orbID, lane);
        }

        static UnitController Spawned(PlayerController player, int unitID, int lane) {
            UnitController unit = null;
            RunUntil(() => (unit = Units.allActiveUnits.LastOrDefault(u => u.player == player && u.unitID == unitID && u.laneID == lane && u.isActive)) != null, 5f);
            return unit;
        }

        [Fact]
        public void AWholeMatchAgainstTheComputerEndsWithAWinnerAndReturnsToTheMainMenu() {
            GameResults results = null;
            int computerCards = 0;
            Action<GameResults> over = r => results = r;
            Action<bool, OrbType, int> played = (isLocal, type, id) => computerCards += isLocal ? 0 : 1;
            InGameEvents.OnGameOver += over;
            InGameEvents.OnOrbActivated += played;
            try {
                StartMatch(computerPlays: true);
                Assert.True(RunUntil(() => results != null, 180f));
            } finally {
                InGameEvents.OnGameOver -= over;
                InGameEvents.OnOrbActivated -= played;
            }
            Assert.True(computerCards > 0);
            Assert.Equal(AI.playerID, PlayerManager.GetWinnerID());
            Assert.True(Local.stats.GetStatValue(PlayerStatType.Health) <= 0);
            Assert.Same(Local.playerResult, results.local);

            Lanveren<TitanConnector>.instance.CleanUp(() => SceneManager.LoadScene("MainMenu"));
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
            Assert.True(units.hand.All(o => o.readyTime >= Now + settings.firstOrbCoolDown - 0.1));
            Assert.True(RunUntil(() => units.hand.All(o => o.readyTime <= Now), settings.firstOrbCoolDown + 1f));

            // Too little mana, or a lane the card may not use (no lane, a freeze without targets): refused, nothing spent.
            Orb dear = units.hand.Concat(Local.orbManager.GetOrbPool(OrbType.Spell).hand).OrderBy(o => o.cost).Last();
            int mana = Local.stats.GetStatValue(PlayerStatType.Mana);
            Assert.True(dear.cost > mana);
            Assert.False(InterfaceIngame.ActivateOrb(Local, dear.handIndex, dear.orbType, dear.orbID, 1));
            Assert.False(InterfaceIngame.ActivateOrb(Local, units.hand[0].handIndex, OrbType.Unit, units.hand[0].orbID, 7));
            Assert.Equal(mana, Local.stats.GetStatValue(PlayerStatType.Mana));

            // Mana rises by one every manaRegenTime.
            Engine.Run(settings.manaRegenTime);
            Assert.Equal(mana + 1, Local.stats.GetStatValue(PlayerStatType.Mana));

            // A freeze needs enemies on its lane.
            Orb freeze = InHand(Local, OrbType.Spell, 2);
            Assert.True(RunUntil(() => freeze.CanOrbBeActivated(), 10f));
            mana = Local.stats.GetStatValue(PlayerStatType.Mana);
            Assert.False(InterfaceIngame.ActivateOrb(Local, freeze.handIndex, OrbType.Spell, 2, 1));
            Assert.Equal(mana, Local.stats.GetStatValue(PlayerStatType.Mana));
            Assert.Same(freeze, InHand(Local, OrbType.Spell, 2));

            // A played card costs its mana; its slot gets the next card, playable after the cool-down.
            Orb cheap = units.hand.OrderBy(o => o.cost).First();
            mana = Local.stats.GetStatValue(PlayerStatType.Mana);
            Assert.True(InterfaceIngame.ActivateOrb(Local, cheap.handIndex, OrbType.Unit, cheap.orbID, 1));
            Assert.Equal(mana - cheap.cost, Local.stats.GetStatValue(PlayerStatType.Mana));
            Engine.Step();
            Orb next = units.hand[cheap.handIndex];
            Assert.NotSame(cheap, next);
            Assert.Equal(Now + settings.unitOrbCoolDown, next.readyTime, 1);
            Assert.False(InterfaceIngame.ActivateOrb(Local, next.handIndex, OrbType.Unit, next.orbID, 1));
        }

        [Fact]
        public void ManaPotionAndTitanPowerSpendAChargeAndCoolDown() {
            StartMatch();
            CoreGameSettingsData settings = InterfaceStaticData.gameSettings;
            int potionEvents = 0, powerEvents = 0;
            Action<bool, bool> potion = (l, f) => potionEvents++, power = (l, f) => powerEvents++;
            InGameEvents.OnManaCrystalUsed += potion;
            InGameEvents.OnTitanPowerUsed += power;
            try {
                Assert.True(RunUntil(() => Local.CanActivateManaPotion(), 40f));
                int mana = Local.stats.GetStatValue(PlayerStatType.Mana), charges = Local.stats.GetStatValue(PlayerStatType.ManaPotion);
                InterfaceIngame.ActivateManaPotion();
                Assert.Equal(charges - 1, Local.stats.GetStatValue(PlayerStatType.ManaPotion));
                Assert.Equal(Math.Min(mana + settings.manaPotionEffect, Local.settings.maxMana), Local.stats.GetStatValue(PlayerStatType.Mana));
                Assert.Equal(Now + settings.manaPotionCoolDown, Local.manaPotionReadyTime, 1);

                // The titan power (Knight's Wrath) needs enemies: the computer's card is played by the same path.
                int enemyID = AI.orbManager.GetOrbPool(OrbType.Unit).hand[0].orbID;
                Assert.True(Play(AI, OrbType.Unit, enemyID, 1));
                UnitController enemy = Spawned(AI, enemyID, 1);
                Assert.True(RunUntil(() => Local.CanActivateTitanPower(), 40f));
                int health = enemy.health;
                charges = Local.stats.GetStatValue(PlayerStatType.TitanPower);
                InterfaceIngame.ActivateTitanPower();
                Assert.Equal(charges - 1, Local.stats.GetStatValue(PlayerStatType.TitanPower));
                Assert.Equal(Now + settings.titanPowerCoolDown, Local.titanPowerReadyTime, 1);
                Engine.Run(0.5f);
                Assert.Equal(health - 40, enemy.health);
                Assert.Equal(1, GameManager.instance.PlayerProfile.Model.Consumables[ConsumableConstants.ManaCharge]);
                Assert.Equal(1, GameManager.instance.PlayerProfile.Model.Consumables[ConsumableConstants.PowerCharge]);
            } finally {
                InGameEvents.OnManaCrystalUsed -= potion;
                InGameEvents.OnTitanPowerUsed -= power;
            }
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
                NetworkSingleTon<GameNetworkController>.instance.HandleGameOver(AI.playerID, GameStateType.Lose);
            } finally {
                InGameEvents.OnGameOver -= over;
            }
            Assert.Equal(Local.playerID, PlayerManager.GetWinnerID());
            Assert.NotNull(results);
            Assert.True(Lanveren<GameSceneController>.instance.isGameEnded);
        }
    }
}
