using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class UIVillageHitMarkerManager : Lanveren<UIVillageHitMarkerManager> {}
