/*
 * Popup with three tabs for units, spells and ancients, driven by a UITabGroup built in Awake.
 * Show picks which tab opens from three inputs: a pending ancient-unlock notification, a one-shot
 * PlayerPrefs flag and tutorial progress. It runs the caller's callback only after that choice.
 * Every tab press runs ButtonClicked, which toggles the tutorial lock overlay and plays the tab
 * sound.
 */
using System;
using JetBrains.Annotations;
using Seltalio.Common;
using static UIController.OtherPopUpManager;
using UnityEngine;

/// <summary>
/// A popup with tabs from which units, spells or ancients can be selected.
/// Before the tutorial is completed the ancients tab shows a lock message.
/// </summary>
public class UnitOrSpellSelectPopup : FrontScreenPopup
{
    [SerializeField]
    private AbstractUIButtonStateHandler _btnStateHandlerUnit;
    [SerializeField]
    private AbstractUIButtonStateHandler _btnStateHandlerSpell;
    [SerializeField]
    private AbstractUIButtonStateHandler _btnStateHandlerAncient;

    [SerializeField]
    private UnitsSelectContainer _unitContainer;
    [SerializeField]
    private SpellsSelectContainer _spellContainer;
    [SerializeField]
    private AncientsSelectContainer _ancientsContainer;

    [SerializeField]
    private UIPanel _popupPanel;
    [SerializeField]
    private UISprite _popupOverlay;
    [SerializeField]
    private UIPanel _popupUnitsScrollView;

    [SerializeField]
    private GameObject _tutorialLock;
    [SerializeField]
    private UILabel _tutorialLockTitle;
    [SerializeField]
    private UILabel _tutorialLockMessage;

    private UITabGroup _tabGroup;

    [UsedImplicitly]
    void Awake()
    {
        // The units and spells tabs toggle their containers with SetActive, while the ancients tab
        // uses AncientsSelectContainer.Show as its toggle.
        _tabGroup = new UITabGroup(
            new UITabGroup.TabViewData(_btnStateHandlerUnit.Button, _unitContainer.gameObject.SetActive),
            new UITabGroup.TabViewData(_btnStateHandlerSpell.Button, _spellContainer.gameObject.SetActive),
            new UITabGroup.TabViewData(_btnStateHandlerAncient.Button, _ancientsContainer.Show));

        _tabGroup.OnButtonPressed += ButtonClicked;
        _btnStateHandlerUnit.Label.text = Strings.Get(StringID.UNIT_OR_SPELL_SELECT_POPUP_UNITS_TAB);
        _btnStateHandlerSpell.Label.text = Strings.Get(StringID.UNIT_OR_SPELL_SELECT_POPUP_SPELLS_TAB);
        _btnStateHandlerAncient.Label.text = Strings.Get(StringID.UNIT_OR_SPELL_SELECT_POPUP_ANCIENTS_TAB);
    }

    public void Show(Action<Action> callback, Action OnCelebrationFlowCheck)
    {
        // The celebration check is stored on the ancients container before the popup is shown
        // modal-blocking, so it is in place before that tab can be displayed.
        _ancientsContainer.OnCelebrationFlowCheck = OnCelebrationFlowCheck;
        Show(callback, false, Popup.ModalState.ModalBlock);
    }

    public override void Show(Action callback)
    {
        base.Show(() =>
            {
                // A pending ancient-unlock notification overrides any tab already selected.
                if (GameManager.instance.TutorialManager.ShouldShowAncientUnlockNotification())
                {
                    _tabGroup.SelectedButton = _btnStateHandlerAncient.Button;
                }
                else if (_tabGroup.SelectedButton == null)
                {
                    if (GameManager.instance.PlayerProfile.Model.TutorialCompleted)
                    {
                        // The key acts as a one-shot flag. If it is present it is deleted and
                        // saved, and the units tab opens this once; without it, players who
                        // finished the tutorial open on ancients.
                        if(PlayerPrefs.HasKey("unitsButtonNotifcationsShow"))
                        {
                            PlayerPrefs.DeleteKey("unitsButtonNotifcationsShow");
                            PlayerPrefs.Save();
                            _tabGroup.SelectedButton = _btnStateHandlerUnit.Button;
                        }
                        else
                        {
                            _tabGroup.SelectedButton = _btnStateHandlerAncient.Button;
                        }
                    }
                    else
                    {
                        // Before the tutorial is done, the units tab is the default.
                        _tabGroup.SelectedButton = _btnStateHandlerUnit.Button;
                    }
                }
                
                // Runs after the tab choice, inside the base show's callback.
                callback.SafeInvoke();
            });
    }

    private void ButtonClicked(UIButton sender)
    {
        // Players who finished the tutorial never see the lock. Otherwise it shows only for the
        // ancients tab, and its texts are set on each press.
        if (GameManager.instance.PlayerProfile.Model.TutorialCompleted)
        {
            _tutorialLock.SetActive(false);
        }
        else
        {
            if (sender == _btnStateHandlerAncient.Button)
            {
                _tutorialLock.SetActive(true);
                _tutorialLockTitle.text = Strings.Get(StringID.ANCIENT_UNIT_POPUP_LOCKED_TITLE);
                _tutorialLockMessage.text = Strings.Get(StringID.ANCIENT_UNIT_POPUP_LOCKED_MESSAGE);
            }
            else
            {
                _tutorialLock.SetActive(false);
            }
        }

        // The tab sound plays on every press, locked or not.
        TitanAudioManager.GetMainMenuAudio().uiButtonTab.Play();
    }
}
