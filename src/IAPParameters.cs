/*
 * Plain holder pairing an in-app product ID with a level.
 */
using UnityEngine;

public class IAPParameters
{

	public IAPParameters(){}

	public string productID { get; set; }
	public int Level { get; set; }
}
