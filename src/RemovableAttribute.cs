/*
 * Declares a marker attribute for fields only, carrying no data or logic.
 */
using UnityEngine;
using System;

[AttributeUsage( AttributeTargets.Field )]
public class RemovableAttribute : Attribute {
	
}
