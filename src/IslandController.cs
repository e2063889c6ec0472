/*
 * Owns one player's floating island. Init runs once: it stores the player, starts loading the
 * titan-specific island prefab from an asset bundle, and subscribes to health changes. When
 * loading finishes, the island is parented here, its child controllers are cached, and isDone is
 * set. On each health change it flashes the island, works out which damage stages apply, and
 * passes impact animations to IslandAnimationController. OnGameInit needs defaultPosition, which
 * CoLoadAssets sets, so loading should be done before the slide-in tween starts.
 */
using UnityEngine;
using System.Collections;
using AssetBundles;

public class IslandController : MonoBehaviour
{
    private BaseModelController modelController;
    public IslandAnimationController animationController;
    private IslandSkinController skinController;
    public PlayerGameSettings settings;
    private PlayerController player;
    public Transform[] towerPivots;
    /// <summary>
    /// Set at the end of CoLoadAssets; callers can poll it to know the island is ready.
    /// </summary>
    public bool isDone = false;
    Vector3 defaultPosition;
    bool isInited = false;
    /// <summary>
    /// Four damage thresholds from the game settings. The first three are health percentages; the
    /// last is compared against raw health points.
    /// </summary>
    float[] hpStages;

    private void CacheControllers()
    {
        this.modelController = this.GetComponentInChildren<BaseModelController>();

        this.animationController = this.GetComponentInChildren<IslandAnimationController>();

        this.skinController = this.GetComponentInChildren<IslandSkinController>();
    }

    public void Init(PlayerController player)
    {
        // Repeated calls return early, so the health subscription is added only once.
        if (isInited)
        {
            return;
        }

        this.isInited = true;

        this.player = player;
        this.settings = player.settings;
        StartCoroutine(this.CoLoadAssets());

        InGameEvents.OnHealthChange += PlayerTookDamage;

        this.hpStages = new float[4];
        this.hpStages[0] = InterfaceStaticData.gameSettings.VillageDamageStages.x;
        this.hpStages[1] = InterfaceStaticData.gameSettings.VillageDamageStages.y;
        this.hpStages[2] = InterfaceStaticData.gameSettings.VillageDamageStages.z;
        this.hpStages[3] = InterfaceStaticData.gameSettings.VillageDamageStages.w;
    }

    /// <summary>
    /// The health event fires for both players. The flash runs only when the event's side matches
    /// this island's player.
    /// </summary>
    void PlayerTookDamage(bool isLocalPlayer, int delta, int laneID)
    {
        if (isLocalPlayer && this.player.isLocalPlayer)
        {
            this.skinController.DamageFlash();
        }

        else if (!isLocalPlayer && !this.player.isLocalPlayer)
        {
            this.skinController.DamageFlash();
        }


        int maxHP = this.player.stats.GetStat(PlayerStatType.Health).InitialValue;
        int curHP = PlayerManager.GetPlayer(this.settings.playerID).stats.GetStatValue(PlayerStatType.Health);

        // For example, maxHP 200 and curHP 50 give 25 percent.
        float curHPPercent = ((float)curHP / (float)maxHP) * 100;

        // Each call activates every stage whose threshold is met, so earlier stages are activated
        // again on later hits. Stages 0 to 2 compare percentages; stage 3 compares raw health
        // against its value.
        for (int i = 0; i < this.hpStages.Length; i++)
        {
            if (i < 3)
            {
                if (curHPPercent <= this.hpStages[i])
                {
                    this.animationController.TriggerDamageState(i);
                }
            }
            else
            {
                if (i == 3)
                {

                    if (curHP <= this.hpStages[i])
                    {
                        this.animationController.TriggerDamageState(i);
                    }
                }
            }
        }


        if (this.settings.isLocalPlayer == isLocalPlayer)
        {
            // Only hits bigger than 6 points, meaning a delta of -7 or lower, shake the island on
            // the hit lane.
            if (delta < -6)
            {
                this.animationController.TriggerImpactAnimation(laneID);
            }
        }

    }

    /// <summary>
    /// Unsubscribes from the static event, so a disabled island stops reacting to health changes.
    /// </summary>
    void OnDisable()
    {
        InGameEvents.OnHealthChange -= PlayerTookDamage;
    }

    public void ShowSpawnAnticipationEffect(int laneID)
    {
        this.animationController.ShowSpawnEffect(laneID);
    }

    public void TriggerImpactAnimation(int laneID)
    {
        this.animationController.TriggerImpactAnimation(laneID);
    }

    public void OnGameInit()
    {
        if (!Globals.devMode)
        {
            float delay = 3f;
            float animDuration = 0.5f;

            // The island starts 35 units off to the side, left for the local player and right for
            // the remote one. After 3 seconds it tweens back over 0.5 seconds to the position
            // stored after loading.
            this.transform.localPosition += Vector3.right * (this.settings.isLocalPlayer ? -35 : 35);
            Go.to(this.transform, animDuration, new GoTweenConfig().localPosition(defaultPosition).setDelay(delay).onComplete(this.OnTweenComplete));
            this.animationController.TriggerImpactWindEffect(delay);

            if (this.settings.isLocalPlayer)
            {
                // The camera shake is timed to land when the slide-in ends, at delay plus
                // duration, which is 3.5 seconds.
                InGameCameraController.instance.Shake(0.2f, 0.5f, delay + animDuration);
                TitanAudioManager.GetCoreGameAudio().islandSwooshIn.Play();
            }

        }
        else
        {
            if (this.settings.isLocalPlayer)
            {
                SceneryController.instance.ShowExplosionEffect();
            }
        }
    }

    private void OnTweenComplete(AbstractGoTween tween)
    {
        this.TriggerImpactAnimation(3);

        if (this.settings.isLocalPlayer)
        {
            SceneryController.instance.ShowExplosionEffect();
        }
    }

    IEnumerator CoLoadAssets()
    {
        TitanData data = InterfaceStaticData.GetTitanData(this.player.settings.titanID);
        // Bundle and asset names come from the titan's lowercased reference name: bundle name plus
        // "pack", asset name plus "_island".
        var titanName = data.referenceName.ToLower();

        // Load asset from assetBundle.
        AssetBundleLoadAssetOperation request = UnityAssetBundleManager.instance.LoadAssetAsync(titanName + "pack", titanName + "_island", typeof(GameObject));
        if (request == null)
        {
            // If no load operation is returned, the island is never instantiated and isDone stays
            // false.
            yield break;
        }
        yield return StartCoroutine(request);

        // Get the asset.
        GameObject islandGO = Instantiate(request.GetAsset<GameObject>()) as GameObject;

        if(!islandGO.activeSelf)
        {
            islandGO.SetActive(true);
        }
        
        // Parenting must happen before CacheControllers, which searches this object's children for
        // the model, animation and skin controllers.
        islandGO.transform.parent = transform;
        islandGO.transform.localScale = Vector3.one;
        islandGO.transform.localPosition = Vector3.zero;

        // Waits one frame after instantiating before looking up the child controllers.
        yield return null;

        this.CacheControllers();

        IslandModelController modelC = this.modelController as IslandModelController;
        // This assumes the cached model controller is an IslandModelController; the tower pivots
        // are exposed from it.
        this.towerPivots = modelC.towerPivots;

        this.modelController.Init(this.settings);
        this.modelController.model = islandGO;

        StartCoroutine(this.skinController.CoInit(this));

        // The island's resting position, captured after loading, becomes the tween target in
        // OnGameInit.
        defaultPosition = this.transform.localPosition;

        isDone = true;
    }
}
