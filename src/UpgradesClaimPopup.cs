/*
 * Shows an OK popup that puts its title in its own label and passes null as the base title.
 */
using System;

public class UpgradesClaimPopup : OkPopup
{
    [UnityEngine.SerializeField]
    private UILabel _newTitleLabel;

    public void Show(string title, string message, string okText, Action<Action> okAction = null)
    {
        base.Show(null, message, okText, okAction);
        _newTitleLabel.text = title;
    }
}
