/*
 * Shows one consumable bundle in a shop list with its name, description, owned count, icons and
 * one buy button per cost entry. It keeps the owned count current by listening to the container's
 * CountUp event, and SetCell moves that subscription from the previous container.
 */
using static UIMappings;
using UnityEngine;

public class BundleCellMisc : MonoBehaviour {

    [SerializeField]
    private UILabel _lblBundleName;
    [SerializeField]
    private UILabel _lblBundleDescription;
    [SerializeField]
    private UILabel _lblOwned;
    [SerializeField]
    private AnimatedNumberLabel _lblOwnedValue;
    [SerializeField]
    private ListOfSpriteList icons;
    [SerializeField]
    private ListOfButtonList purchaseButtons;

    private ShopMiscContainer.MiscListAdapter.BundleContainer current;

    public void SetCell(ShopMiscContainer.MiscListAdapter.BundleContainer bundlecontainer)
    {
        if(current != null)
        {
            current.CountUp -= CountUp;
        }
        current = bundlecontainer;

        current.CountUp += CountUp;
        
        _lblBundleName.text = current.bundle.localizedName;
        _lblOwned.text = current.bundle.LocalizedOwned;

        int consumablesTotalCount = 0;

        // Each pass formats the description with one consumable's amount, so the text that remains
        // comes from the last key enumerated. The owned total sums current.amounts over the
        // bundle's consumables.
        foreach (var kv in current.bundle.Consumables)
        {
            _lblBundleDescription.text = string.Format(current.bundle.localizedDescription,current.bundle.Consumables[kv.Key]);
            consumablesTotalCount += current.amounts[kv.Key];
        }

        _lblOwnedValue.SetLabel(consumablesTotalCount);


        icons.Populate(current.bundle.icons);

        // A button press reports the bundle together with the constants its callback receives.
        purchaseButtons.Populate(current.bundle.Cost, (constants, i) => current.OnBuy.SafeInvoke(current.bundle, constants));


    }
     private void OnDestroy()
    {
        
        if(current != null)
        {
            current.CountUp -= CountUp;

        }
    }
    /// <summary>
    /// Recomputes the owned total from the new amounts, e.g. 2 and 3 for the bundle's two
    /// consumables give 5, and animates the label to it.
    /// </summary>
    private void CountUp(System.Collections.Generic.IDictionary<ConsumableConstants, int> newAmount)
    {
        
     
        int consumablesTotalCount = 0;



        foreach (var kv in current.bundle.Consumables)
        {
            consumablesTotalCount += newAmount[kv.Key];
        }

        _lblOwnedValue.SetLabelAnimated(consumablesTotalCount);
    } 
}
