/*
 * Serializable unit settings holding a model path and an attack impact delay.
 */
using System;
using UnityEngine;

[Serializable]
public class UnitSettings
{
    public string modelPath = "/Giant/";

    public float attackImpactDelay = 0.13f;

    public UnitSettings()
    {
    }
}
