/*
 * At Start, sets the UILabel's text to the Strings entry for the serialized key.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LocalizeUILabel : MonoBehaviour 
{
	#region Variables

	[SerializeField] private string key;

	#endregion

	#region MonoBehaviour functions

	void Start () 
	{
		GetComponent<UILabel>().text = Strings.Get( key );
	}

	#endregion
}
