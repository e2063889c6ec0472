/*
 * Singleton exposing the pool used for village damage effects.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class VillageHUDController : Singleton<VillageHUDController>
{
    public GameObjectPoolController villageDamagePool = null;
}
