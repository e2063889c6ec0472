using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A simple script that allows us to set the localized text of a UI Text component in the Inspector. 
/// The string is taken from the Strings table using strings' Get function. 
/// This is usually used in along side with extracted strings for localization purposes.
/// </summary>
[RequireComponent(typeof(Text))]
public class LocalizeUGUIText : MonoBehaviour 
{
	#region Variables

	[SerializeField] private string key;

	#endregion

	#region MonoBehaviour functions

	void Start () 
	{
		// Looked up once in Start, so a later language change does not refresh this text.
		GetComponent<Text>().text = Strings.Get( key );
	}

	#endregion
}
