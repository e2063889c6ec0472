/*
 * Game-over banner module: Init fills the label from a serialized string ID, and CreateTitanIcon
 * loads the titan's icon set asynchronously and shows the sprite for the selected skin.
 */
using System;
using static UIMappings;
using static UIController.GlobalModuleManager;
using static UIController.ScreenManager;
using UnityEngine;

public class GameOverBanner : GlobalUIModule
{
    [SerializeField]
    private string StringID_Banner;

    [SerializeField]
    private UILabel banner_state_Lbl;

    [SerializeField]
    private UI2DSprite icon;

    public override void Init()
    {
        banner_state_Lbl.text = Strings.Get(StringID_Banner);
    }

    public void CreateTitanIcon(TitanSelection titan, Action callback = null)
    {
        // get sprites
        KAssetManager.GetAssets((assetManager) =>
        {
            assetManager.GetTitanIconAsync(titan.Titan.titanData, (unitOrbIconController) =>
            {
                icon.sprite2D = unitOrbIconController.GetTitanSkinSprite(titan.SelectedSkinInfo.skin.skinID);

                // Fires only after both nested asynchronous loads have completed, so callers must
                // not expect the icon to be set when CreateTitanIcon returns.
                callback.SafeInvoke();
            });
        });
    }
}
