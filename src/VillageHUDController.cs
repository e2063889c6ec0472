using UnityEngine;
using Object = UnityEngine.Object;

public class VillageHUDController : Lanveren<VillageHUDController>
{
    public GameObjectPoolController villageDamagePool = null;
}
