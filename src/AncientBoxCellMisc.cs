/*
 * Fills one shop row for a mystery box. SetCell stores the container and writes the box's name,
 * description, icon and purchase buttons. The rewards button wired in Awake opens a rewards popup
 * for whichever container was last set.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using static UIMappings;
using UnityEngine;

public class AncientBoxCellMisc : MonoBehaviour
{
    [SerializeField] private UILabel _lblBundleName;
    [SerializeField] private UILabel _lblBundleDescription;
    [SerializeField] private UIMappings.ListOfSpriteList icons;
    [SerializeField] private UIMappings.ListOfButtonList purchaseButtons;
    
    [SerializeField] private GameObject rewardsButton;
    [SerializeField] private UILabel rewardsButtonLbl;
    
    private ShopMiscContainer.MiscListAdapter.AncientBoxContainer current;

    [UsedImplicitly]
    void Awake()
    {
        UIEventListener.Get(rewardsButton).onClick = go =>
        {
            // This guard covers clicks that arrive before SetCell has run.
            if (current != null)
            {
                UIController.instance.otherPopupManager.CreateMysteryBoxRewardsPopup(current);
            }
        };

        rewardsButtonLbl.text = Strings.Get(StringID.MYSTERYBOX_SHOP_REWARDS_BUTTON);
    }

    public void SetCell(ShopMiscContainer.MiscListAdapter.AncientBoxContainer bundlecontainer)
    {
        current = bundlecontainer;
        _lblBundleName.text = current.box.localizedName;
        _lblBundleDescription.text = current.box.localizedDescription;

        icons.Populate(new List<string> { bundlecontainer.property.Icon });

        // Each purchase button passes in its currency constants. The box and those constants go to
        // the container's OnBuy callback, and the index argument is not used.
        purchaseButtons.Populate(current.box.Cost, (constants, i) => { current.OnBuy.SafeInvoke(current.box, constants); });
    }
}
