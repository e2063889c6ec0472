/*
 * Logs PowerBalanceChanged events to DataLogger whenever the health lead between the local and
 * remote players changes, by listening to its own player's OnStatChanged.
 */
using UnityEngine;

public class PlayerTempLogger : MonoBehaviour
{
    public PlayerController myPlayer;
    PlayerController previousLeader;
    PlayerController currentLeader;

    /// <summary>
    /// Subscribing here relies on stats already existing, which PlayerController.Init provides.
    /// </summary>
    void Start()
    {
        myPlayer = GetComponent<PlayerController>();
        myPlayer.stats.OnStatChanged += PlayerStatsChanged;
    }

    void OnDestroy()
    {
        if (myPlayer != null && myPlayer.stats != null)
            myPlayer.stats.OnStatChanged -= PlayerStatsChanged;
    }

    /// <summary>
    /// The first health change seeds the leader as the opponent of the player whose health changed,
    /// and logs once. Later changes compare local and remote health, keep the previous leader on a
    /// tie, and log only when the leader switches; e.g. local 80 against remote 100 makes the
    /// remote player the leader.
    /// </summary>
    void PlayerStatsChanged(PlayerController player, PlayerStatType statType, int delta)
    {
        if (statType == PlayerStatType.Health)
        {
            if (previousLeader == null)
            {
                currentLeader = PlayerManager.GetOppositePlayer(player);
                previousLeader = currentLeader;
                Singleton<DataLogger>.instance.LogEvent(FFEventType.PowerBalanceChanged, NetworkSingleTon<TimeManager>.instance.networkTime, player);
            }
            else
            {
                int localHP = PlayerManager.GetLocalPlayer().stats.GetStatValue(PlayerStatType.Health);
                int remoteHP = PlayerManager.GetRemotePlayer().stats.GetStatValue(PlayerStatType.Health);

                if (localHP > remoteHP)
                {
                    currentLeader = PlayerManager.GetLocalPlayer();
                }
                else if (remoteHP > localHP)
                {
                    currentLeader = PlayerManager.GetRemotePlayer();
                }

                if (currentLeader != previousLeader)
                {
                    Singleton<DataLogger>.instance.LogEvent(FFEventType.PowerBalanceChanged, NetworkSingleTon<TimeManager>.instance.networkTime, player);
                    previousLeader = currentLeader;
                }
            }
        }
    }
}
