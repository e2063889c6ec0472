/*
 * Accepts a UnitController through Init but does nothing with it.
 */
using UnityEngine;
public class UnitSkinController : MonoBehaviour
{
	public void Init(UnitController unitController)
	{
	}
}
