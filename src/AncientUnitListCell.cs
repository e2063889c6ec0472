/*
 * Draws one ancient unit as a framed icon in a unit list and reports taps on it. Init wires the
 * tap, and SetCell fills the cell from its data.
 */
using System;
using UI;
using UnityEngine;

public class AncientUnitListCell : MonoBehaviour
{
    [SerializeField] private UISprite _frameSprite;
    [SerializeField] private UI2DSprite _unitIcon;
    [SerializeField] private UIWidget _widget;
    [SerializeField] private TweenScale _tweenScale;

    private Action<AncientUnitsScreen.UnitsListAdapter.AncientUnitUiData> _onSelectAction;

    private readonly static Color32 ENABLED_COLOUR = new Color32(255, 255, 255, 255);
    private readonly static Color32 DISABLED_COLOUR = new Color32(128, 128, 128, 255);


    public AncientUnitsScreen.UnitsListAdapter.AncientUnitUiData ancientUnitData;

    public void Init(Action<AncientUnitsScreen.UnitsListAdapter.AncientUnitUiData> selectAction)
    {
        _onSelectAction = selectAction;
        // The handler reads ancientUnitData when tapped, so it passes whatever SetCell assigned
        // last. The scale tween restarts from its beginning on each tap.
        UIEventListener.Get(_widget.gameObject).onClick += go =>
        {
            TitanAudioManager.GetMainMenuAudio().uiButtonMain.Play(0);
            _tweenScale.ResetToBeginning();
            _tweenScale.PlayForward();
            _onSelectAction.SafeInvoke(ancientUnitData);
        };
    }

    public void SetCell(AncientUnitsScreen.UnitsListAdapter.AncientUnitUiData ancientUnitDataT)
    {
        ancientUnitData = ancientUnitDataT;
        _frameSprite.spriteName = ancientUnitData.isSelected ? "Orb-Frame_selected" : "Orb-Frame";
        // Frame and icon are greyed at UpgradeLevel 0 and shown in full colour from level 1.
        _frameSprite.color = ancientUnitData.ancientUnitSelection.UpgradeLevel > 0 ? ENABLED_COLOUR : DISABLED_COLOUR;
        _unitIcon.sprite2D = ancientUnitData.unitTexture;
        _unitIcon.color = ancientUnitData.ancientUnitSelection.UpgradeLevel > 0 ? ENABLED_COLOUR : DISABLED_COLOUR;
    }
}
