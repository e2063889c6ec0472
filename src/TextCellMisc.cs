/*
 * Sets one label to the given text.
 */
using UnityEngine;

public class TextCellMisc : MonoBehaviour
{
	[SerializeField] private UILabel _lblText = null; 

	public void InitCell(string text)
	{ 
		_lblText.text = text;
	}
}
