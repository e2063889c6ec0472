/*
 * Displays the Facebook entry of the shop list and passes presses of its button to the action
 * given in Init. SetCell fills in the title and button text, and formats the description with the
 * fixed value "100".
 */
using System;
using UnityEngine;

public class ShopFacebookCell : MonoBehaviour
{
    [SerializeField] private UILabel _lblName;
    [SerializeField] private UILabel _lblDescription;
    [SerializeField] private GameObject _btnBuy;
    [SerializeField] private UIButton _btnBuyUIButton;
    [SerializeField] private UISprite _btnBuySprite;
    [SerializeField] private UILabel _lblBuyButton;

    private Action _onButtonPressedAction;

    private ShopCurrencyContainer.CurrencyListAdapter.FacebookCellObject _facebookObject;


    void Awake()
    {
        // Hooked once in Awake. The action field is read only when the button is clicked, so the
        // action set by Init is the one called.
        UIEventListener.Get(_btnBuy).onClick += (go) =>
        {
            _onButtonPressedAction.SafeInvoke();
        };
    }

    public void Init(Action onLikePressed)
    {
        _onButtonPressedAction = onLikePressed;
    }

    public void SetCell(ShopCurrencyContainer.CurrencyListAdapter.FacebookCellObject facebookObject)
    {
        _facebookObject = facebookObject;
        _lblName.text = _facebookObject.cellTitle;
        _lblDescription.text = string.Format(_facebookObject.cellText, "100");
        _lblBuyButton.text = _facebookObject.buttonText;
    }
}
