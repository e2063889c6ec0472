/*
 * Serializable skin entry listing its geometry sets and its use and load flags.
 */
using System;
using UnityEngine;

[Serializable]
public class TitanSkin
{
	public string skinName;

	public GeoSet[] geoSets;

	public bool useable;

	public bool isLoaded;

	public int skinID;
}
