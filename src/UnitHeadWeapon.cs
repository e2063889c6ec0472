/*
 * A Unity component whose Start and Update callbacks are both empty.
 */
using UnityEngine;

public class UnitHeadWeapon : MonoBehaviour
{
    
	

	void Start()
    {
		
	}
	
	void Update()
    {
		
	}
}
