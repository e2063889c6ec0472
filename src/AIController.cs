/*
 * Runs a computer-controlled player. Init reads the difficulty and the first AI profile, schedules
 * the timers and starts a CoEvaluate loop. Every manaRegenTime seconds that loop may use a mana
 * potion, use the titan power and play one orb. Candidate plays are every orb in hand on every
 * lane that AIMainTactic.Evaluate accepts, and one of them is picked at random. The three
 * next-time properties hold network times that gate each kind of action, and each is pushed
 * forward after use. Outside tutorials it also greets the opponent with an emote and answers
 * received emotes through the static InGameEvents event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIController : MonoBehaviour {
    public double nextManaPotionTime { get; private set; }
    public double nextTitanPowerTime { get; private set; }
    /// <summary>
    /// Gates the whole evaluation step, so the potion and titan power checks also wait for it.
    /// </summary>
    public double nextActivationTime { get; private set; }

    public float difficulty { get; private set; }
    public AIProfileData aiProfile { get; private set; }

    private PlayerController player;

    private Vector2 emoteHesitation;
    private int[] emoteGreetingsIDs = new int[] { 4, 7 };

    public void Init(PlayerController player) {
        this.player = player;

        // difficulty is the interpolation factor for every profile range used below; Mathf.Lerp
        // clamps it to 0..1.
        difficulty = PlayerManager.GetLocalPlayer().settings.matchingAIDifficulty;

        aiProfile = InterfaceStaticData.gameSettings.aiProfiles[0];

        SetNextManaPotionTime();
        SetNextTitanPowerTime();
        SetNextOrbActivationTime();

        // In dev mode the timers are set, but neither the emote handler nor the evaluation loop is
        // started.
        if (Globals.devMode) {
            this.enabled = false;
            return;
        }

        InGameEvents.OnEmoteReceived += InGameEvents_OnEmoteReceived;

        emoteHesitation = InterfaceStaticData.gameSettings.hesitationRangeInSecs;

        if (Singleton<CoreGameTutorialController>.instance.isTutorial == false) {
            // Greets after 12 seconds plus a random hesitation drawn from the settings range.
            StartCoroutine(DelayedEmote(12f + Random.Range(emoteHesitation.x, emoteHesitation.y), 0));
        }

        // Started by name so BattleEnded can stop it with StopCoroutine(string), which only stops
        // coroutines that were started by string.
        StartCoroutine("CoEvaluate");
    }

    void OnDestroy() {
        // The event is static and would otherwise keep calling this object after it is destroyed;
        // removing a handler that was never added does nothing.
        InGameEvents.OnEmoteReceived -= InGameEvents_OnEmoteReceived;
    }

    void InGameEvents_OnEmoteReceived(int emoteID) {
        if (Singleton<CoreGameTutorialController>.instance.isTutorial)
            return;

        // Random.value lies in 0..1, so a chance of 1 or more always replies.
        if (Random.value <= InterfaceStaticData.gameSettings.generalEmoteChance)
            StartCoroutine(DelayedEmote(Random.Range(emoteHesitation.x, emoteHesitation.y), -1, true));
    }

    private IEnumerator DelayedEmote(float delay, int emoteID, bool random = false) {
        yield return new WaitForSeconds(delay);
        if (random)
            Singleton<UIGameController>.instance.emotesPanel.DisplayRandomEmote(player.playerID);
        else
            Singleton<UIGameController>.instance.emotesPanel.DisplayEmote(player.playerID, emoteGreetingsIDs[Random.Range(0, emoteGreetingsIDs.Length)]);
    }

    public void BattleEnded() {
        StopCoroutine("CoEvaluate");
        // Disabling alone does not stop a running coroutine, hence the explicit stop; pending
        // DelayedEmote coroutines keep running.
        this.enabled = false;
    }

    void OnDisable() {
    }

    private IEnumerator CoEvaluate() {
        while (true) {
            // Skipped while out of session or before nextActivationTime; the wait at the end of
            // the loop runs in every case.
            if (!Singleton<GameSceneController>.instance.isInSession || nextActivationTime > NetworkSingleTon<TimeManager>.instance.networkTime) {
                // Do nothing
            } else if (Singleton<CoreGameTutorialController>.instance.isTutorial && Singleton<CoreGameTutorialController>.instance.IsAIDisabled()) {
                // Do nothing
            } else {
                if (player.CanActivateManaPotion()) {
                    // Uses a potion only below half of max mana (with max 10, mana must be under
                    // 5) and only once the potion timer has passed.
                    if (player.stats.GetStatValue(PlayerStatType.Mana) < player.stats.GetStat(PlayerStatType.Mana).minMaxValue.y * 0.5f && nextManaPotionTime < NetworkSingleTon<TimeManager>.instance.networkTime) {
                        NetworkSingleTon<PlayerNetworkController>.instance.ActivateManaPotion(player.playerID);
                        SetNextManaPotionTime();
                    }
                }

                if (player.CanActivateTitanPower() && nextTitanPowerTime < NetworkSingleTon<TimeManager>.instance.networkTime) {
                    SpellData titanPower = InterfaceStaticData.GetSpellData(player.titanData.specialPower.orbID);
                    // The titan power is tested as a temporary orb on lane 0 only.
                    if (AIMainTactic.Evaluate(player, new Orb(titanPower, player), 0)) {
                        NetworkSingleTon<PlayerNetworkController>.instance.ActivateTitanPower(player.playerID);
                        SetNextTitanPowerTime();
                    }
                }

                Orb[] orbs = GetOrbs();
                List<Orb> availableOrbs = new List<Orb>();
                List<int> laneIDs = new List<int>();
                // Each accepted (orb, lane) pair is stored at the same index in both lists, so one
                // random index picks a matching orb and lane; an orb can appear once per lane.
                for (int n = 0; n < orbs.Length; n++) {
                    for (int l = 0; l < LaneManager.instance.laneControllers.Length; l++) {
                        if (AIMainTactic.Evaluate(player, orbs[n], l)) {
                            availableOrbs.Add(orbs[n]);
                            laneIDs.Add(l);
                        }
                    }
                }

                if (availableOrbs.Count > 0) {
                    int rndOrbIndex = Random.Range(0, availableOrbs.Count);
                    Orb orb = availableOrbs[rndOrbIndex];
                    // If this check fails nothing is played, yet the timer and the mistake pool
                    // below still advance.
                    if (orb != null && orb.data != null && orb.CanOrbBeActivated() && orb.IsOrbAllowed(laneIDs[rndOrbIndex])) {
                        InterfaceIngame.ActivateOrb(player, orb.handIndex, orb.orbType, orb.orbID, laneIDs[rndOrbIndex]);
                    }

                    SetNextOrbActivationTime();
                    // Uses up one mistake-pool entry per play attempt, so IsMistaken can answer
                    // differently next time.
                    AIMainTactic.UpdateMistakePool();
                }
            }

            yield return new WaitForSeconds(InterfaceStaticData.gameSettings.manaRegenTime);
        }
    }

    private Orb[] GetOrbs() {
        // The unit hand comes first and then the spell hand; with 3 units and 2 spells, orbs[3] is
        // spellOrbs[0].
        Orb[] unitOrbs = player.orbManager.GetOrbPool(OrbType.Unit).hand;
        Orb[] spellOrbs = player.orbManager.GetOrbPool(OrbType.Spell).hand;
        Orb[] orbs = new Orb[unitOrbs.Length + spellOrbs.Length];
        for (int i = 0; i < orbs.Length; i++) {
            orbs[i] = i < unitOrbs.Length ? unitOrbs[i] : spellOrbs[i - unitOrbs.Length];
        }

        return orbs;
    }

    private void SetNextManaPotionTime() {
        // With the AIProfileData defaults (40,20) and (80,50), difficulty 0.5 gives a range of 30
        // to 65 seconds, which CalculateModifiedTime then shortens.
        Vector2 delaySpan = new Vector2(AIProfileData.Lerp(aiProfile.specialOrbActivationMinDelay, difficulty), AIProfileData.Lerp(aiProfile.specialOrbActivationMaxDelay, difficulty));
        nextManaPotionTime = NetworkSingleTon<TimeManager>.instance.networkTime + CalculateModifiedTime(Random.Range(delaySpan.x, delaySpan.y));
    }

    private void SetNextTitanPowerTime() {
        // Same delay rule as the mana potion, drawn independently.
        Vector2 delaySpan = new Vector2(AIProfileData.Lerp(aiProfile.specialOrbActivationMinDelay, difficulty), AIProfileData.Lerp(aiProfile.specialOrbActivationMaxDelay, difficulty));
        nextTitanPowerTime = NetworkSingleTon<TimeManager>.instance.networkTime + CalculateModifiedTime(Random.Range(delaySpan.x, delaySpan.y));
    }

    private void SetNextOrbActivationTime() {
        Vector2 delaySpan = new Vector2(AIProfileData.Lerp(aiProfile.orbActivationMinDelay, difficulty), AIProfileData.Lerp(aiProfile.orbActivationMaxDelay, difficulty));
        // Not shortened by health loss, unlike the two special-orb timers.
        nextActivationTime = NetworkSingleTon<TimeManager>.instance.networkTime + Random.Range(delaySpan.x, delaySpan.y);
    }

    /// <summary>
    /// Shortens the delay by (health lost + 1) percent: losing 9 health turns 50 into 50 - 0.5*10 =
    /// 45. No loss still trims 1 percent and a negative loss trims nothing. A loss of 99 or more
    /// leaves the delay unchanged, because the loop then ends without reaching the break.
    /// </summary>
    private float CalculateModifiedTime(float delaySpan) {
        float newDelay = delaySpan;
        // Holds health lost so far (startingHealth minus current health), not current health.
        int playerHealth = player.settings.startingHealth - player.stats.GetStatValue(PlayerStatType.Health);
        for (int n = 0; n < 100; n++) {
            if (n > playerHealth) {
                newDelay -= delaySpan / 100 * n;
                break;
            }
        }

        return newDelay;
    }
}
