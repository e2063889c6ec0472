/*
 * Runs one player's timed resources and consumable actions. ClientStart puts titan power and mana
 * potion on their first cooldowns. ManualUpdate regenerates mana one point per tick and reports a
 * loss when health reaches zero. The two Activate methods spend a charge, apply the effect and
 * restart the cooldown. Changes to stats and cooldowns are sent through PlayerNetworkController;
 * the mana timer reset is the only stat change made directly. Tutorial rules can make either
 * action free.
 */
using UnityEngine;
using Seltalio.Coregame.Service.DTO;
using Seltalio.Shared.AssetBalancing.Service.DTO;
using Seltalio.Titan.Service.DTO.CoreGame;


public class PlayerClientController : MonoBehaviour
{
    private PlayerController playerController;

    /// <summary>
    /// While this is false, a player at zero health in dev mode never triggers game over.
    /// </summary>
    private bool allowGameOverInDevMode = false;

    public void ClientStart()
    {
        // Cooldowns are absolute network times; at network time 100 with a titanPowerCoolDown of
        // 30, the power becomes ready at 130.
        double titanPowerCooldown = NetworkSingleTon<TimeManager>.instance.networkTime + InterfaceStaticData.gameSettings.titanPowerCoolDown;
        double manaPotionCooldown = NetworkSingleTon<TimeManager>.instance.networkTime + InterfaceStaticData.gameSettings.manaPotionCoolDown;
        // A free tutorial resource gets a ready time of 0, which is already past, so it can be
        // used at once.
        if(Singleton<CoreGameTutorialController>.instance.isTutorial && Singleton<CoreGameTutorialController>.instance.data.rules.freeTitanPowers)
        {
            titanPowerCooldown = 0;
        }
        if (Singleton<CoreGameTutorialController>.instance.isTutorial && Singleton<CoreGameTutorialController>.instance.data.rules.freeManaBundles)
        {
            manaPotionCooldown = 0;
        }
        NetworkSingleTon<PlayerNetworkController>.instance.CoolDownTitanPower(playerController.playerID, titanPowerCooldown, !Singleton<CoreGameTutorialController>.instance.isTutorial || !Singleton<CoreGameTutorialController>.instance.data.rules.freeTitanPowers);
        NetworkSingleTon<PlayerNetworkController>.instance.CoolDownManaPotion(playerController.playerID, manaPotionCooldown, !Singleton<CoreGameTutorialController>.instance.isTutorial || !Singleton<CoreGameTutorialController>.instance.data.rules.freeManaBundles);
    }

    public void ManualUpdate()
    {
        // For AI players the regen interval is scaled by a difficulty-interpolated multiplier; a
        // multiplier of 0.5 turns a 2-second interval into 1 second, doubling the regen speed.
        float manaTickerRate = InterfaceStaticData.gameSettings.manaRegenTime;
        if (playerController.isAI)
        {
            manaTickerRate *= AIProfileData.Lerp(playerController.aiController.aiProfile.manaTickerMultiplier, playerController.aiController.difficulty);
        }
        if (!playerController.stats.GetStat(PlayerStatType.Mana).IsMax())
        {
            if (!Singleton<CoreGameTutorialController>.instance.isTutorial || Singleton<CoreGameTutorialController>.instance.isManaGainEnabled)
            {
                // One point is added once at least manaTickerRate seconds have passed since the
                // mana stat's last update time.
                if (NetworkSingleTon<TimeManager>.instance.networkTime - playerController.stats.GetStat(PlayerStatType.Mana).lastUpdateTime >= manaTickerRate)
                {
                    NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(playerController.playerID, 1, PlayerStatType.Mana, -1, true);
                }
            }
            else
            {
                // While a tutorial pauses mana gain, the timer is kept reset, so regen resumes a
                // full interval after it is re-enabled instead of granting a point at once.
                playerController.stats.GetStat(PlayerStatType.Mana).ResetLastUpdateTime();
            }
        }
        // Skipped once the game has ended, so a player at zero health reports the loss only until
        // the game-ended flag is set.
        if(!Singleton<GameSceneController>.instance.isGameEnded && playerController.stats.GetStatValue(PlayerStatType.Health) <= 0)
        {
            if (Globals.devMode && !allowGameOverInDevMode)
            {
                return;
            }
            NetworkSingleTon<GameNetworkController>.instance.HandleGameOver(playerController.playerID, GameStateType.Lose);
        }
    }

    public void ActivateManaPotion()
    {
        if (!playerController.CanActivateManaPotion())
        {
            return;
        }
        // Tutorials that show the mana bundle change the potion count by 0, so no charge is used,
        // while the mana gain and cooldown below still apply.
        if (!Singleton<CoreGameTutorialController>.instance.isTutorial || !Singleton<CoreGameTutorialController>.instance.HasAction(TutorialStoryActionData.TutorialActionType.ShowManaBundle))
        {
            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(playerController.playerID, -1, PlayerStatType.ManaPotion, -1, true);
        }
        else
        {
            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(playerController.playerID, 0, PlayerStatType.ManaPotion, -1, true);
        }
        // Mana gained is the base potion effect plus the skill-point modifier truncated to int; an
        // effect of 5 and a modifier of 1.7 give 6.
        NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(playerController.playerID, InterfaceStaticData.gameSettings.manaPotionEffect + (int)playerController.skillPointManager.GetDefaultModifier(SPDefaultModifierData.SPModifierType.ManaPotionAmount), PlayerStatType.Mana, -1, true);
        TitanAudioManager.GetCoreGameAudio().manaPotion.Play(0);
        NetworkSingleTon<PlayerNetworkController>.instance.CoolDownManaPotion(playerController.playerID, (float)(NetworkSingleTon<TimeManager>.instance.networkTime + InterfaceStaticData.gameSettings.manaPotionCoolDown), true);
        InGameEvents.ManaCrystalUsed(playerController.isLocalPlayer, Singleton<CoreGameTutorialController>.instance.isTutorial && Singleton<CoreGameTutorialController>.instance.data.rules.freeManaBundles);
        if (playerController.isLocalPlayer)
        {
            // Profile consumables are spent only in MainMenu startup mode, and in tutorials only
            // when bundles are not free.
            if (DevStartUpData.startUpMode == DevStartUpData.DevStartUpMode.MainMenu)
            {
                if (Singleton<CoreGameTutorialController>.instance.isTutorial)
                {
                    if (!Singleton<CoreGameTutorialController>.instance.data.rules.freeManaBundles)
                        GameManager.instance.PlayerProfile.UseConsumable(ConsumableConstants.ManaCharge);
                }
                else
                {
                    GameManager.instance.PlayerProfile.UseConsumable(ConsumableConstants.ManaCharge);
                }
            }
            InterfaceIngameUI.ActivateManaCrystal();
        }
    }

    public void ActivateTitanPower()
    {
        // In dev mode the availability check is skipped, so the power can fire at any time.
        if (!Globals.devMode && !playerController.CanActivateTitanPower())
        {
            return;
        }
        // As with the potion, tutorials that show the titan power change the charge count by 0
        // instead of spending one.
        if (!Singleton<CoreGameTutorialController>.instance.isTutorial || !Singleton<CoreGameTutorialController>.instance.HasAction(TutorialStoryActionData.TutorialActionType.ShowTitanPower))
        {
            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(playerController.playerID, -1, PlayerStatType.TitanPower, -1, true);
        }
        else
        {
            NetworkSingleTon<PlayerNetworkController>.instance.ChangeStatValue(playerController.playerID, 0, PlayerStatType.TitanPower, -1, true);
        }
        // The titan's special power is queued as a spell at the current network time, using its
        // orb ID from the titan data.
        NetworkSingleTon<SpellNetworkController>.instance.QueueSpell(playerController.playerID, playerController.titanData.specialPower.orbID, 0, NetworkSingleTon<TimeManager>.instance.networkTime);
        NetworkSingleTon<PlayerNetworkController>.instance.CoolDownTitanPower(playerController.playerID, (float)(NetworkSingleTon<TimeManager>.instance.networkTime + InterfaceStaticData.gameSettings.titanPowerCoolDown), true);
        if (playerController.isLocalPlayer && DevStartUpData.startUpMode == DevStartUpData.DevStartUpMode.MainMenu)
        {
            if (Singleton<CoreGameTutorialController>.instance.isTutorial)
            {
                if (!Singleton<CoreGameTutorialController>.instance.data.rules.freeTitanPowers)
                    GameManager.instance.PlayerProfile.UseConsumable(ConsumableConstants.PowerCharge);
            }
            else
            {
                GameManager.instance.PlayerProfile.UseConsumable(ConsumableConstants.PowerCharge);
            }
        }
        InGameEvents.TitanPowerUsed(playerController.isLocalPlayer, Singleton<CoreGameTutorialController>.instance.isTutorial && Singleton<CoreGameTutorialController>.instance.data.rules.freeTitanPowers);
    }

    void Awake()
    {
        playerController = GetComponent<PlayerController>();
    }
}
