/*
 * Sets one label from the shop text cell object.
 */
using UnityEngine;

public class TextCellShop : MonoBehaviour
{
	[SerializeField] private UILabel _lblText = null;

	public void InitCell(ShopCurrencyContainer.CurrencyListAdapter.TextCellObject text)
	{
		_lblText.text = text.Text;
	}
}
