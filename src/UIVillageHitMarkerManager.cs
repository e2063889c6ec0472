/*
 * Singleton type that declares no members of its own.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class UIVillageHitMarkerManager : Singleton<UIVillageHitMarkerManager> {}
