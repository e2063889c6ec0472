/*
 * Sets one label to the given text.
 */
using UnityEngine;

public class TextCellSecretScreenList : MonoBehaviour
{
	[SerializeField] private UILabel _lblText = null; 

	public void SetCell(string text)
	{ 
		_lblText.text = text;
	}
}
