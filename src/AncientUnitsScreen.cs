/*
 * Shows the player's ancient units as a horizontal list next to a detail panel, which holds the
 * highlighted unit's stats and its 3D model, and starts a game with the chosen unit. Init wires
 * the buttons and builds the list adapter over _contentList. Show fills that shared list once the
 * icon assets load, then highlights the first entry after a short delay. A cell tap goes through
 * the adapter's select action into SetUnitUI, which updates the labels, the select button and the
 * adapter's highlight flags, and loads the model asynchronously. The select button plays an attack
 * animation and, after a fade, hands the selection to LobbyScreen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seltalio.Common;
using Seltalio.Common.UI;
using static UIController.ScreenManager;
using static UIMappings;
using UnityEngine;

public class AncientUnitsScreen : UIScreen
{
	[SerializeField]
	private UILabel _titleLabel;

	[SerializeField]
	private GameObject _backButton;

	[SerializeField]
	private GameObject _selectButton;

	[SerializeField]
	private UIButton _selectButtonSprite;

	[SerializeField]
	private UILabel _selectButtonLabel;

	[SerializeField]
	private GameObject _unitModelHolder;

	[SerializeField]
	private UiMeshRenderer _unitMeshrenderer;

	[SerializeField]
	private UILabel _unitName;

	[SerializeField]
	private UISprite _unitUpgradeBadge;

	[SerializeField]
	private UILabel _unitUpgradeLevel;

	[SerializeField]
	private UILabel _unitDescription;

	[SerializeField]
	private UILabel _unitHealth;

	[SerializeField]
	private UILabel _unitManaCost;

	[SerializeField]
	private UILabel _unitSiegeDamage;

	[SerializeField]
	private ScrollView _listView;

	[SerializeField]
	private UIPanel _scrollPanel;

	[SerializeField]
	private AncientUnitListCell _ancientUnitListCell;

	/// <summary>
	/// Built in Init over the same _contentList instance, so later Clear and Add calls on that list
	/// change what the adapter serves without rebuilding it.
	/// </summary>
	private UnitsListAdapter _adapter;

	/// <summary>
	/// Last unit shown in the detail panel. SetUnitUI compares against it to skip reloading when
	/// the same entry is chosen again, and the select button passes it to Continue.
	/// </summary>
	private AncientUnitSelection _selectedUnit = new AncientUnitSelection();

	private List<UnitsListAdapter.AncientUnitUiData> _contentList = new List<UnitsListAdapter.AncientUnitUiData>();

	/// <summary>
	/// Model instance currently under _unitModelHolder; it is destroyed and replaced on each new
	/// selection.
	/// </summary>
	private ModelInfo _currentUnit;

    [SerializeField]
    private Animator _switchEffectVFXAnim;

    [SerializeField]
    private ParticleSystem _switchEffectParticles;

	public override void Init()
	{
	    UIEventListener.Get(_backButton).onClick += ButtonClicked;
		UIEventListener.Get(_selectButton).onClick += ButtonClicked;

		_unitUpgradeBadge.gameObject.SetActive(false);

		_titleLabel.text = Strings.Get(StringID.ANCIENT_UNIT_SCREEN_TITLE);

	    // Cell taps pass their data here with playEffect true, so a user's pick plays the switch
	    // effect while the first selection made in SetListContent does not.
	    _adapter = new UnitsListAdapter(_contentList, _ancientUnitListCell.gameObject, _listView, selectUnit =>
	        {
	            SetUnitUI(selectUnit, null, true);
	        });

        _listView.SetAdapter(_adapter);
    }

    public override void Show(Action callback)
	{
		// The caller's callback is not passed to the base; it is held until the first unit's model
		// has loaded in SetUnitUI.
		base.Show(null);
		SetListContent(callback);
	}

	private void SetListContent(Action callback)
	{
		// The selections are copied to a list up front, so the async callbacks below index a fixed
		// order, and that order decides which unit starts selected.
		List<AncientUnitSelection> selections = GameManager.instance.PlayerProfile.Model.AncientUnitSelections.Values.ToList();
		// Cleared before the async load so that repeated Show calls do not append duplicates to
		// the adapter's data.
		_contentList.Clear();

		KAssetManager.GetAssets(manager =>
			{
				manager.GetAncientIconsAsync(unitOrbIconController =>
				    {
				        for (var i = 0; i < selections.Count; i++)
				        {
				            var selection = selections[i];

				            var mockTexture = unitOrbIconController.GetSprite(selection.unit.unitData.ID);

				            // Only index 0 starts with isSelected set. The sprite comes from the
				            // icon controller, looked up by unit ID.
				            _contentList.Add(new UnitsListAdapter.AncientUnitUiData
				                {
				                    ancientUnitSelection = selection,
				                    isSelected = i == 0,
				                    unitTexture = mockTexture
				                });
				        }

				        // The 0.1s delay runs before the scroll and the first selection. The first
				        // entry is then shown without the switch effect, and the Show callback
				        // runs once its model loads.
				        this.Delay(0.1f, ()=>
				            {
				                // The offset centres the row: with a root panel 1000 wide and 3
				                // cells 200 wide it is (1000 - 600) / 2 = 200.
				                _listView.SetSelection(0, ContainerPivot.None, (_listView.rootPanel.width - (_contentList.Count) * _ancientUnitListCell.GetComponent<UIWidget>().width) / 2);
				                SetUnitUI(_contentList[0], callback, false);
				            });
				    });
			});
    }

    private void SetUnitUI(UnitsListAdapter.AncientUnitUiData selectedUnit, Action callback = null, bool playEffect = true)
    {
        // Choosing the entry already shown only runs the callback, so the model is not reloaded.
        if (_selectedUnit != selectedUnit.ancientUnitSelection)
        {
            _unitName.text = selectedUnit.ancientUnitSelection.unit.unitData.localizedName;
            _unitDescription.text = selectedUnit.ancientUnitSelection.unit.unitData.localizedDescription;

            // Stats are read for the current upgrade level and truncated by the int cast, so 149.9
            // shows as 149.
            _unitHealth.text = ((int) selectedUnit.ancientUnitSelection.unit.unitData.GetStatValueBasedOnLevel(selectedUnit.ancientUnitSelection.UpgradeLevel, DestructibleStatType.Health)).ToString();
            _unitManaCost.text = ((int) selectedUnit.ancientUnitSelection.unit.unitData.GetStatValueBasedOnLevel(selectedUnit.ancientUnitSelection.UpgradeLevel, DestructibleStatType.ManaCost)).ToString();
            _unitSiegeDamage.text = ((int) selectedUnit.ancientUnitSelection.unit.unitData.GetStatValueBasedOnLevel(selectedUnit.ancientUnitSelection.UpgradeLevel, DestructibleStatType.VillageDamage)).ToString();

            // Updates the isSelected flags and redraws the visible cells before _selectedUnit is
            // replaced.
            _adapter.SelectAncientUnit(selectedUnit);
            _selectedUnit = selectedUnit.ancientUnitSelection;

            // Upgrade level 0 counts as locked. The select button's collider is turned off so it
            // cannot be clicked, and its label and sprite switch to the locked look.
            if (selectedUnit.ancientUnitSelection.UpgradeLevel > 0)
            {
				_selectButton.GetComponent<BoxCollider>().enabled = true;
                _selectButtonLabel.text = Strings.Get(StringID.ANCIENT_UNIT_SCREEN_SELECT);
                _selectButtonSprite.normalSprite = "btn_play";
            }
            else
            {
				_selectButton.GetComponent<BoxCollider>().enabled = false;
                _selectButtonLabel.text = Strings.Get(StringID.ANCIENT_UNIT_SCREEN_LOCKED);
                _selectButtonSprite.normalSprite = "btn_spells";
            }

            var currentTitan = GameManager.instance.PlayerProfile.Model.SelectedTitan.Titan;
            var unitData = selectedUnit.ancientUnitSelection.unit.unitData;
            // The model is fetched for the player's selected titan paired with this unit. The
            // blocker stays up from the request until the model is placed, so input is held during
            // the load.
            KAssetManager.GetAssets(manager =>
				{
					UIController.instance.otherPopupManager.ActivateBlocker(true);
					manager.GetTitan3dUnitsAsync(currentTitan.titanData, unitData, modelPrefab =>
						{
							// Only one model is kept: the previous one is destroyed before the new
							// prefab is added.
							if (_currentUnit != null)
								Destroy(_currentUnit.gameObject);

							_currentUnit = NGUITools.AddChild(_unitModelHolder, modelPrefab.gameObject).GetComponent<ModelInfo>();
							_currentUnit.gameObject.SetActive(true);
							// Applied down the hierarchy so the whole model ends up on the
							// holder's layer, not only its root.
							_currentUnit.gameObject.SetLayerRecursively(_unitModelHolder.layer);
							_currentUnit.InitForUI((Shader) Resources.Load("Shaders/UnlitColorMultiplyRimLight"));

							_currentUnit.animation.Play(IdleAnimationName.idle.ToString());

							// Position, rotation and scale come from the unit's metadata, so each
							// model is framed per unit rather than by the holder.
							_currentUnit.transform.localPosition = selectedUnit.ancientUnitSelection.unit.metaData.position;
							_currentUnit.transform.localRotation = Quaternion.Euler(selectedUnit.ancientUnitSelection.unit.metaData.rotation);
							_currentUnit.transform.localScale = selectedUnit.ancientUnitSelection.unit.metaData.scale;
							
							_unitMeshrenderer.RefreshRenderers(true);
							UIController.instance.otherPopupManager.ActivateBlocker(false, true, true);
							callback.SafeInvoke();
                        });
                });

            // The effect starts right away and does not wait for the model to load.
            if (playEffect)
            {
                SkinChangeParticlesAndAnimation();
            }
        }
        else
        {
            callback.SafeInvoke();
        }
    }

    private void SkinChangeParticlesAndAnimation()
    {
        // The whole effect is skipped when no animator is assigned; the particles are optional on
        // their own.
        if (!_switchEffectVFXAnim)
        {
            return;
        }

        _switchEffectVFXAnim.SetTrigger("impact");

        if (_switchEffectParticles)
        {
            _switchEffectParticles.Play();
        }
    }

    /// <summary>
    /// Shared handler for both buttons. OnBackPressed routes here too, so the back key and the
    /// on-screen button behave the same.
    /// </summary>
    private void ButtonClicked(GameObject sender)
    {
        if (sender == _backButton)
        {
            TitanAudioManager.GetMainMenuAudio().uiButtonMain.Play();
            // The fade-out callback is only called once FrontScreen has been pushed, so the screen
            // swap happens behind the faded UI.
            UIController.instance.otherPopupManager.FadeUI(0.5f, fadeout =>
                {
					UIController.instance.screenManager.PushScreen<FrontScreen>(controller =>
                        {
							fadeout();
						});
				});
        }
        else if (sender == _selectButton)
        {
            Continue(_selectedUnit);
            // The attack sound is looked up by the selected unit's ID.
            TitanAudioManager.GetUnitAudio(_selectedUnit.unit.unitData.ID).attack.Play();
        }
    }

    public override void OnBackPressed(bool removeFromStack)
    {
        ButtonClicked(_backButton);
    }

    private void Continue(AncientUnitSelection ancientUnitSelection)
    {
        TitanAudioManager.GetMainMenuAudio().uiButtonMain.Play();
        // Raises the input blocker before the delayed transition, so no further taps land during
        // the attack animation and fade.
        UIController.instance.otherPopupManager.ActivateBlocker(true);

        if (_currentUnit != null)
        {
            // Units without an attack clip fall back to the melee attack clip.
            if (_currentUnit.animation.GetClip(AnimationClipName.attack.ToString()))
				_currentUnit.animation.Play(AnimationClipName.attack.ToString());
			else
				_currentUnit.animation.Play(AnimationClipName.attackMelee.ToString());
        }
        // The 0.5s delay lets the attack animation play before the fade. The lobby receives the
        // passed selection after it has been pushed.
        this.Delay(0.5f, () =>
            {
                UIController.instance.otherPopupManager.FadeUI(0.5f, fadeOut =>
                    {
                        UIController.instance.screenManager.PushScreen<LobbyScreen>(lobby =>
                            {
                                fadeOut();
                                lobby.StartGame(ancientUnitSelection);
                            });
                    });
            });
    }

    /// <summary>
    /// Adapter over the shared AncientUnitUiData list. Each container keeps its AncientUnitListCell
    /// in tag, so the cell is not looked up again when the container is reused.
    /// </summary>
    public class UnitsListAdapter : ListAdapter<UnitsListAdapter.AncientUnitUiData>
    {
        private readonly GameObject unitCellPrefab;
        private readonly Action<AncientUnitUiData> selectAction;
	    private readonly ScrollView scrollView;

        public UnitsListAdapter(List<AncientUnitUiData> unitsList, GameObject ancientUnitCell, ScrollView scrollViewT, Action<AncientUnitUiData>  onSelect) : base(unitsList)
        {
            unitCellPrefab = ancientUnitCell;
            selectAction = onSelect;
	        scrollView = scrollViewT;
        }

        public void SelectAncientUnit(AncientUnitUiData unit)
        {
            // Matching is by reference, so only the passed item is flagged and every other item is
            // cleared.
            foreach (var aucd in _dataList)
            {
                aucd.isSelected = aucd == unit;
            }

            // Only the active containers are redrawn here; any other container reads the updated
            // flag when GetContainer binds it again.
            var activeContainers = scrollView.GetActiveContainers();
            foreach (var container in activeContainers)
            {
                var cell = (AncientUnitListCell)container.tag;
                cell.SetCell(cell.ancientUnitData);
            }
        }

        public override Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false)
        {
            var unitData = GetItem(dataIndex);
            // A null container means there is none to recycle, so a new one is built from the
            // prefab and its cell is initialised once with the select action.
            if (container == null)
            {
                container = new Container(unitCellPrefab);
                var cell = container.model.GetComponent<AncientUnitListCell>();
                cell.Init(selectAction);
                container.tag = cell;
            }

            // Recycled and new containers alike are rebound to the item at dataIndex.
            var unitCell = (AncientUnitListCell)container.tag;
            unitCell.SetCell(unitData);

            return container;
        }

        public class AncientUnitUiData
        {
            public AncientUnitSelection ancientUnitSelection;
            public bool isSelected;
            public Sprite unitTexture;
        }
    }
}
