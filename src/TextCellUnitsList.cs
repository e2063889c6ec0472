/*
 * Header row for the units list that stretches to the scroll view's width and shows the header's
 * type text.
 */
using UnityEngine;

public class TextCellUnitsList : MonoBehaviour
{
	[SerializeField] private UILabel _lblTitle = null;
	[SerializeField] private UIWidget _widget = null;

	public void Init(ScrollView scrollView)
	{
		_widget.width = (int)scrollView.rootPanel.width;
	}

	public void SetCell(UnitsSelectContainer.UnitsListAdapter.UnitsHeader dataObject)
	{
		_lblTitle.text = dataObject.TypeText;
	}
}
