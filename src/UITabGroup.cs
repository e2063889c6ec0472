/*
 * Makes a set of buttons behave as exclusive tabs. The selected tab shows its button as Disabled
 * with its collider off, and the others show Normal with their colliders on. Constructors wrap the
 * buttons and register one click handler per tab. A click deselects the previous tab, selects the
 * clicked one and raises OnButtonPressed. SelectedButton and SetButtonAtIndexActive set the
 * selection and repaint every tab through RefreshView.
 */
using System;
using UnityEngine;

public class UITabGroup
{
    private TabViewData _selectedTabViewData;
    private readonly TabViewData[] _tabViewsData;

    public UITabGroup(params UIButton[] buttons)
    {
        _tabViewsData = new TabViewData[buttons.Length];
        for (var i = 0; i < buttons.Length; i++)
        {
            // Tabs built from bare buttons carry no selection callback.
            _tabViewsData[i] = new TabViewData(buttons[i], null);
        }
        SetListeners();
    }

    public UITabGroup(params TabViewData[] tabViewsData)
    {
        _tabViewsData = tabViewsData;
        SetListeners();
    }

    public event Action<UIButton> OnButtonPressed; 

    [Serializable]
    public class TabViewData
    {
        [SerializeField] private UIButton _button;

        private readonly Action<bool> _onSelectedStateChanged;
        private readonly Collider _collider;

        public TabViewData(UIButton button, Action<bool> onSelectedStateChanged)
        {
            _button = button;
            // The collider is looked up once here and reused by every SetSelected call.
            _collider = button.GetComponent<Collider>();
            _onSelectedStateChanged = onSelectedStateChanged;
        }

        public UIButton button
        {
            get { return _button; }
        }

        public void SetSelected(bool selected, bool instant)
        {
            // Disabling the collider keeps the selected tab from being clicked again. The callback
            // runs after the visual change.
            button.SetState(selected ? UIButtonColor.State.Disabled : UIButtonColor.State.Normal, instant);
            _collider.enabled = !selected;
			if (_onSelectedStateChanged != null) {
				_onSelectedStateChanged (selected);
			}
        }

    }

    public TabViewData SelectedTabViewData
    {
        get { return _selectedTabViewData; }
    }

    public UIButton SelectedButton
    {
        get { return _selectedTabViewData != null ? _selectedTabViewData.button : null; }
        set
        {
            // A button not in this group yields null, so RefreshView then deselects every tab.
            _selectedTabViewData = FindSelectedView(value);
            RefreshView(true);
        }
    }

    public UIButton SetButtonAtIndexActive(int index)
    {
        TabViewData newSelectedTabViewData = null;
        // Out-of-range indexes fall back to the first tab: with three tabs, index 5 or -1 selects
        // tab 0. An empty group selects nothing and returns null. Views are refreshed only when
        // the selection actually changes.
        if (index > -1 && index < _tabViewsData.Length)
        {
            newSelectedTabViewData = _tabViewsData[index];
        }
        else if (_tabViewsData.Length > 0)
        {
            newSelectedTabViewData = _tabViewsData[0];
        }

        if (newSelectedTabViewData != _selectedTabViewData)
        {
            _selectedTabViewData = newSelectedTabViewData;
            RefreshView(true);
        }

        return _selectedTabViewData != null ? _selectedTabViewData.button : null;
    }

    public void RefreshView(bool instant)
    {
        for (int i = 0; i < _tabViewsData.Length; i++)
        {
            var tabViewData = _tabViewsData[i];
            if (tabViewData != null)
            {
                if (tabViewData == _selectedTabViewData)
                {
                    _selectedTabViewData = tabViewData;
                    tabViewData.SetSelected(true, true);
                }
                else
                {
                    tabViewData.SetSelected(false, true);
                }
            }
        }
    }

    private TabViewData FindSelectedView(UIButton selectedButton)
    {
        foreach (TabViewData tabViewData in _tabViewsData)
        {
            if (tabViewData != null && tabViewData.button == selectedButton)
            {
                return tabViewData;
            }
        }
        return null;
    }

    private void SetListeners()
    {
        for (int i = 0; i < _tabViewsData.Length; i++)
        {
            var tabViewData = _tabViewsData[i];
            if (tabViewData != null && tabViewData.button != null)
            {
                // tabViewData is declared inside the loop, so each lambda captures its own tab. A
                // click touches only the previous tab and the clicked one, animated rather than
                // instant. The selection is stored before the event is raised.
                tabViewData.button.onClick.Add(new EventDelegate(() =>
                {
                    if (_selectedTabViewData != null)
                    {
                        _selectedTabViewData.SetSelected(false, false);
                    }

                    tabViewData.SetSelected(true, false);
                    _selectedTabViewData = tabViewData;
                    OnButtonPressed.SafeInvoke(_selectedTabViewData.button);
                }));
            }
        }        
    }
}
