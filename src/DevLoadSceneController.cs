/*
 * Deserializes the game data text asset, keeping embedded object type names, and passes the result
 * to StaticDataManager at startup. OnTitanPacksLoaded destroys this object's GameObject.
 */
using UnityEngine;

using Newtonsoft.Json;

public class DevLoadSceneController : MonoBehaviour
{
    [SerializeField]
    private TextAsset textAssetGameData;

    private void Start()
    {
        StaticGameData staticGameData = JsonConvert.DeserializeObject<StaticGameData>(textAssetGameData.text, new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Objects
        });

        Singleton<StaticDataManager>.instance.Init(staticGameData);
    }

    private void OnTitanPacksLoaded()
    {
        Destroy(gameObject);
    }
}
