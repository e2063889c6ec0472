// Effects and animation in a match from the program's start (a player who has finished the
// tutorial taps Play, then Select): unit clips, pooled ability and condition effects, the titan's
// power and the islands' damage stages. Nothing is drawn: the tests read the effects' own objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Player;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;
using static Game.Tests.GameRun;

namespace Game.Tests {
    /// <summary>
    /// Each test builds its own match through StartMatch, on the one engine of the process, which
    /// is why the assembly's tests run one at a time. The effects are checked through their
    /// components (isInPool, Animation, Animator, Renderer.enabled), not through any picture.
    /// </summary>
    public class EffectsTests {

        /// <summary>The computer only plays the cards a test plays for it; its titan is drawn at the
        /// select, the Sorcerer with the random numbers from seed 2, when the player brings the Hydra.</summary>
        static void StartMatch(bool sorcererComputer = false) {
            // One power charge is what lets the titan test fire its power once, and the "8" entry
            // of AncientUnits is given an UpgradeLevel of 1 before the first real start reads the
            // save.
            string dir = GameRun.TutorialDonePlayer(save => {
                save["PowerCharges"] = 1;
                save["AncientUnits"]["8"]["UpgradeLevel"] = 1;
            });
            // Seeding UnityEngine.Random before the start makes the numbers drawn while the match
            // is set up the same on every run.
            UnityEngine.Random.InitState(1);
            HeadlessPlayer player = GameRun.Start(dir, 8f);
            player.Execute("tap _playButton");
            Engine.Run(3f);
            if (sorcererComputer) {
                player.Execute("tap AncientUnitListCell#2");
                // The reseed comes after the cell tap and right before the select, so only the
                // draws made from the select onward use seed 2; the Sorcerer test checks that this
                // gives that titan.
                UnityEngine.Random.InitState(2);
            }
            player.Execute("tap _selectButton");
            // The waits count game time. RunUntil adds Time.deltaTime for each Engine.Step, so 20f
            // means twenty simulated seconds, not wall-clock time.
            Assert.True(RunUntil(() => PlayerManager.instance != null && Singleton<GameSceneController>.instance.isInSession, 20f));
            // BattleEnded is called only once every slot of the computer's unit hand holds a card.
            // After that, tests can read that hand and play from it.
            Assert.True(RunUntil(() => Computer.orbManager.GetOrbPool(OrbType.Unit).hand.All(o => o != null), 1f));
            Computer.aiController.BattleEnded();
        }

        /// <summary>Plays the card of that ID (drawn first), or the hand's first card, once ready and
        /// paid for. A unit card gives its unit.</summary>
        static UnitController Play(PlayerController player, OrbType type, int orbID, int lane) {
            // With an orbID of -1 nothing is drawn, and the first non-null card of that pool's
            // hand is used. Otherwise Draw may first play other cards of the hand, taking any
            // units they give off the field again.
            if (orbID >= 0) Draw(player, type, orbID);
            Orb orb = orbID >= 0 ? InHand(player, type, orbID) : player.orbManager.GetOrbPool(type).hand.First(o => o != null);
            Assert.True(RunUntil(() => orb.CanOrbBeActivated(), 20f));
            Assert.True(InterfaceIngame.ActivateOrb(player, orb.handIndex, type, orb.orbID, lane));
            // The card's orbID is passed as the unit ID, and Spawned waits up to 5 s for the last
            // active unit of the player with that ID on that lane. It returns null if none turns
            // up.
            return type == OrbType.Unit ? Spawned(player, orb.orbID, lane) : null;
        }

        [Fact]
        public void AUnitsClipsFollowItsStateChanges() {
            StartMatch();
            // Both units go on lane 1 so they meet. The local unit is played first, before the
            // computer's.
            UnitController unit = Play(Local, OrbType.Unit, -1, 1), enemy = Play(Computer, OrbType.Unit, -1, 1);
            Animation anim = unit.animationController.GetAnimationComponent();
            Assert.Same(unit.modelController.activeModel.animation, anim);
            bool ran = false, attacked = false;
            UnitState before = UnitState.None;
            // While the state is unchanged, the loop only waits for either unit to start dying.
            // Each change of state is recorded in before and checked once, so a state that is
            // entered again is checked again.
            RunUntil(() => {
                if (unit.state == before) return enemy.isDying || unit.isDying;
                before = unit.state;
                // The clip of the new state plays from the next frame on.
                Engine.Step();
                if (before == UnitState.Move) {
                    Assert.True(anim.IsPlaying("run"));
                    ran = true;
                }
                if (before == UnitState.Attack && unit.attackStartTime > Now) {
                    // The attack clip ends when the hit lands.
                    Assert.True(anim.IsPlaying("attack"));
                    // The assertion uses xUnit's precision of one decimal place. For example, with
                    // a hit due 0.4 s from now and an attack clip of length 0.9 at time 0.5, both
                    // sides give 0.4.
                    Assert.Equal(unit.attackStartTime - Now, anim["attack"].length - anim["attack"].time, 1);
                    attacked = true;
                }
                return false;
            }, 30f);
            Assert.True(ran && attacked);
            // If neither unit is dying after the 30 s, this picks the local unit and the next
            // assertion fails.
            UnitController dying = enemy.isDying ? enemy : unit;
            Assert.True(dying.isDying);
            Assert.True(dying.animationController.GetAnimationComponent().IsPlaying("die"));
        }

        [Fact]
        public void AnAbilitysVisualEffectComesFromItsPoolAndGoesBack() {
            StartMatch();
            // The spearman's heal ticks every 2 s with the healer effect.
            UnitController spearman = Play(Local, OrbType.Unit, 2, 0);
            FXHealerAbilityController fx = null;
            // The effect is looked up under the spearman's own hierarchy until it appears, for up
            // to 5 s.
            Assert.True(RunUntil(() => (fx = spearman.GetComponentInChildren<FXHealerAbilityController>()) != null, 5f));
            Assert.False(fx.isInPool);
            // 3.5 s is more than one 2 s tick, so the effect has time to be returned to its pool.
            // A pooled effect's GameObject is inactive, as the next assertion requires.
            Assert.True(RunUntil(() => fx.isInPool, 3.5f));
            Assert.False(fx.gameObject.activeSelf);
        }

        [Fact]
        public void TheEffectsOfTheTitansUnitKindsComeFromTheirPoolsAndAreBackAtTheMatchsEnd() {
            StartMatch(true);
            // This is the seed-2 draw from StartMatch(true), which this test depends on to bring
            // the Sorcerer's unit kinds into play.
            Assert.Equal("Sorcerer", Computer.titanData.referenceName);
            // The smoke puff is in the list but shows only when a match ends with a boulder still
            // rolling. The first phase therefore ignores it, and the end of the test produces it.
            Type[] effects = {
                typeof(FXVampireAbilityController), typeof(FXVampireSelf), typeof(FXVampireTarget), typeof(FXSkeletonAbilityController),
                typeof(FXConverterAbilityController), typeof(FXMinotaurAbilityGlowController), typeof(FXMinotaurAbilityBurstController),
                typeof(FXBomberAbilityController), typeof(FXNecromancerAbilityController), typeof(FXNecromancerGlowAbility),
                typeof(FXDefenderFortifyAbilityController), typeof(FXScoutAbilityController), typeof(FXWizardAbilityController),
                typeof(FXUIManaPopUpController), typeof(FXLaserBotAbilityController), typeof(FXGargoyleFortifyController),
                typeof(FXSandWraithAttack), typeof(FXHydraAbilityController), typeof(SandwormCraterFXController), typeof(SpellFXDeathMarchSustainController),
                typeof(SpellFXSpiderWebController), typeof(SpellHealFXController),
                typeof(HitSplashVFX), typeof(OverchargeImpactFX), typeof(SmokePuffFXController)
            };
            HashSet<Type> taken = new HashSet<Type>();
            HashSet<IOrbData> played = new HashSet<IOrbData>();
            List<string> errors = new List<string>();
            // Error-level log text is collected for the whole test. The handler is removed in the
            // finally block, so later tests in the same process don't add to this list.
            Action<string, string> listen = (kind, text) => { if (kind == "error") errors.Add(text); };
            UnityEngine.Debug.written += listen;
            try {
                // Both sides play the card they have held longest once they can pay for it, round
                // the lanes; the villages are held up until every effect but the smoke puff was out.
                int lane = 0;
                Func<bool> shown = () => effects.All(t => taken.Contains(t) || t == typeof(SmokePuffFXController));
                RunUntil(() => {
                    foreach (PlayerController side in new[] { Local, Computer }) {
                        if (side.stats.GetStatValue(PlayerStatType.Health) < 40)
                            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(side.playerID, 40, PlayerStatType.Health, -1, true);
                        // Each side takes the card it has held longest (smallest readyTime) among
                        // cards that at least one of lanes 0 to 2 allows. If that card can't be
                        // paid for yet, the side plays nothing this frame rather than a younger
                        // card.
                        Orb orb = side.orbManager.orbPools.SelectMany(p => p.hand).Where(o => o != null && Enumerable.Range(0, 3).Any(o.IsOrbAllowed)).OrderBy(o => o.readyTime).FirstOrDefault();
                        if (orb == null || !orb.CanOrbBeActivated())
                            continue;
                        // One lane counter is shared by both sides, and it moves on from the last
                        // lane used. For example, after lane 0 it tries 1, 2, then 0, taking the
                        // first lane the card allows.
                        lane = Enumerable.Range(lane + 1, 3).Select(l => l % 3).First(orb.IsOrbAllowed);
                        InterfaceIngame.ActivateOrb(side, orb.handIndex, orb.orbType, orb.orbID, lane);
                        played.Add(orb.data);
                    }
                    // Every frame adds the types of all Poolable objects that are out of their
                    // pools, so an effect that shows for a single frame still counts.
                    taken.UnionWith(UnityEngine.Object.FindObjectsOfType<Poolable>().Where(p => !p.isInPool).Select(p => p.GetType()));
                    return shown();
                }, 900f);
                // Both sides keep the list's order, so a type that was never seen shows up as a
                // gap in xUnit's diff.
                Assert.Equal(effects.Where(t => t != typeof(SmokePuffFXController)), effects.Where(taken.Contains));
                // Each card played names itself in words, not by its string id.
                Assert.DoesNotContain(played.SelectMany(d => new[] { d.localizedName, d.localizedDescription }), s => Regex.IsMatch(s, "^[A-Z0-9_]+$"));

                // A boulder still rolling at the end goes in a puff of smoke.
                Play(Local, OrbType.Spell, 1, 1);
                Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<BoulderController>() != null, 2f));
                // Taking the computer's whole health away ends the match while the boulder is
                // still on the field.
                NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(Computer.playerID, -Computer.stats.GetStatValue(PlayerStatType.Health), PlayerStatType.Health, 1, true);
                Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<SmokePuffFXController>() != null, 2f));
                Engine.Run(5f);
                Assert.True(Singleton<GameSceneController>.instance.isGameEnded);
                // The 5 s after the end give every effect time to return. Only the listed types
                // are checked, not every Poolable.
                Assert.Empty(UnityEngine.Object.FindObjectsOfType<Poolable>().Where(p => effects.Contains(p.GetType()) && !p.isInPool));
                Assert.Empty(errors);
            } finally {
                UnityEngine.Debug.written -= listen;
            }
        }

        [Fact]
        public void AFreezeShowsItsSustainEffectWhileItLasts() {
            StartMatch();
            UnitController enemy = Play(Computer, OrbType.Unit, -1, 1);
            // The computer's unit and the freeze both go on lane 1, so the freeze has its enemy
            // target.
            Play(Local, OrbType.Spell, 2, 1);
            Assert.True(RunUntil(() => enemy.conditions.GetCondition<DestructibleFreezeCondition>() != null, 2f));
            // One step after the condition appears, the sustain effect sits under the unit's
            // vfxController.
            Engine.Step();
            SpellFXFreezeSustainController sustain = enemy.vfxController.GetComponentInChildren<SpellFXFreezeSustainController>();
            Assert.False(sustain.isInPool);
            Assert.True(sustain.anim.GetCurrentAnimatorStateInfo(0).IsName("sustain"));
            // While the freeze lasts, every AnimationState of the unit's legacy Animation runs at
            // speed 0. The checks after the freeze expect speed 1 again.
            Assert.All(enemy.animationController.GetAnimationComponent().Cast<AnimationState>(), s => Assert.Equal(0f, s.speed));

            Assert.True(RunUntil(() => enemy.conditions.GetCondition<DestructibleFreezeCondition>() == null, 10f));
            // After the condition is gone, the effect has up to 1 s to be pooled, and it is no
            // longer found under the unit.
            Assert.True(RunUntil(() => sustain.isInPool, 1f));
            Assert.Null(enemy.vfxController.GetComponentInChildren<SpellFXFreezeSustainController>());
            Assert.All(enemy.animationController.GetAnimationComponent().Cast<AnimationState>(), s => Assert.Equal(1f, s.speed));
        }

        [Fact]
        public void TheTitanPlaysTheSpellCastStateWithItsPowerEffect() {
            StartMatch();
            // The renderer is the first one found under DeathTitanPowerFXController, inactive ones
            // included, because it may sit on a disabled object before the power fires.
            TitanAnimationController titan = NetworkSingleTon<TitanManager>.instance.GetTitan(Local).GetComponentInChildren<TitanAnimationController>();
            Animator figure = titan.GetComponentInChildren<Animator>();
            Renderer powerFX = titan.GetComponentInChildren<DeathTitanPowerFXController>().GetComponentsInChildren<Renderer>(true)[0];
            Assert.True(figure.GetCurrentAnimatorStateInfo(0).IsName("start"));
            Assert.False(powerFX.enabled);

            // The power needs enemies to hit.
            Play(Computer, OrbType.Unit, -1, 1);
            // Readiness is waited for up to 40 s. The save's single power charge is what makes the
            // power available at all.
            Assert.True(RunUntil(() => Local.CanActivateTitanPower(), 40f));
            InterfaceIngame.ActivateTitanPower();
            // The Animator state and the renderer change inside the ActivateTitanPower call, with
            // no step needed before they are read.
            Assert.True(figure.GetCurrentAnimatorStateInfo(0).IsName("spellcast"));
            Assert.True(powerFX.enabled);
            Engine.Run(3f);
            // After 3 s the renderer is disabled again.
            Assert.False(powerFX.enabled);
        }

        [Fact]
        public void AnIslandsDamageStageShowsWhenItsHealthCrossesIt() {
            StartMatch();
            IslandController island = IslandManager.instance.GetIsland(Local);
            Renderer scorch = island.GetComponentInChildren<IslandDamageVisual>().GetComponentsInChildren<Renderer>(true)[0];
            int health = Local.stats.GetStatValue(PlayerStatType.Health);
            // The first stage is at 75 % of the health.
            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(Local.playerID, -health / 5, PlayerStatType.Health, 1, true);
            Engine.Run(0.5f);
            Assert.False(scorch.enabled);
            // A further tenth goes below 75 %: 80 becomes 70, or 27 becomes 24 with the 33
            // example.
            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(Local.playerID, -health / 10, PlayerStatType.Health, 1, true);
            Engine.Run(0.5f);
            Assert.True(scorch.enabled);
        }
    }
}
