// TEMPORARY (shop, tournaments, settings: issues 11 and 12): declarations of what the shop, the
// leaderboards, the settings and their cells use from classes other people write, so that these
// files compile on their own. The lead deletes this file at merge; each entry names where the real
// one comes from. Bodiless: nothing here runs.
using System;
using System.Collections.Generic;
using UnityEngine;

// Namespaces the screens import (FrontScreenPopup, TournamentPopup, ShopCurrencyContainer ...);
// the UI framework's stand-ins and ScrollView.cs hold the real ones.
namespace Prime31 { }
namespace DG.Tweening { }
namespace Seltalio.Common.UI { }

// UI framework (issue 5): UIController and its nested parts, as the popups, cells and containers
// use them.
public class UIController : MonoBehaviour
{
    public static UIController instance;
    public OtherPopUpManager otherPopupManager;

    public class UIModule : MonoBehaviour
    {
        public virtual void Init() { }
        public virtual void Show(Action callback = null) { throw new NotImplementedException(); }
        public virtual void Hide() { throw new NotImplementedException(); }
    }

    public class UiSplash : UIModule
    {
    }

    public class ScreenManager
    {
        public class UIScreen : UIModule
        {
            public static T CreateModule<T>(GameObject parent, string prefabName = null) where T : UIModule { throw new NotImplementedException(); }
        }
    }

    public class OtherPopUpManager
    {
        public ErrorPopup CreateErrorPopup(string title, string message, string hideText, Action<Action> hideAction = null, string errorCode = null) { throw new NotImplementedException(); }
        public void ActivateBlocker(bool on = true, bool spinner = true, bool background = true, Action click = null) { throw new NotImplementedException(); }
        public void ValidateIfNotEnoughCurrency(int amount, GameCurrencyConstants currency, Action<bool> onResult, Action notEnough = null) { throw new NotImplementedException(); }
        public void ConfirmPurchaseWrapper(bool valid, string productName, int price, GameCurrencyConstants currency, Action onConfirm, Action onCancel = null) { throw new NotImplementedException(); }
        public void CreateMysteryBoxRewardsPopup(ShopMiscContainer.MiscListAdapter.AncientBoxContainer box) { throw new NotImplementedException(); }

        public class Popup : UIModule
        {
            public enum ModalState
            {
                ModalBlock
            }

            protected Action<Action> HideAction = hide => hide();

            public void Show(bool scaleIn, ModalState modalState) { throw new NotImplementedException(); }
        }
    }
}

// UI framework (issue 5): the message popup under ConfirmationPopup and the tournament popups.
public class OkPopup : UIController.OtherPopUpManager.Popup
{
    protected UILabel titleLabel;
    protected UILabel messageLabel;
    protected UILabel hideLabel;

    public void Show(string title, string message, string hideText, Action<Action> hideAction = null, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock) { throw new NotImplementedException(); }
    public void Show(Action<Action> hideAction, bool scaleIn = false, ModalState modalState = ModalState.ModalBlock) { throw new NotImplementedException(); }
}

// UI framework (issue 5): the recycling list the containers fill.
public class ScrollView : MonoBehaviour
{
    public UIPanel rootPanel;
    public UIScrollView uiScrollView { get { throw new NotImplementedException(); } }
    public void SetAdapter(AbstractListAdapter adapter) { throw new NotImplementedException(); }
    public List<Container> GetActiveContainers() { throw new NotImplementedException(); }
    public void SetSelection(int index, ContainerPivot pivot, float offset = 0f) { throw new NotImplementedException(); }
}

public abstract class AbstractListAdapter
{
    public abstract int GetCount();
    public abstract Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false);
    public virtual int GetModelType(int dataIndex) { throw new NotImplementedException(); }
}

public abstract class ListAdapter<T> : AbstractListAdapter
{
    protected List<T> _dataList;
    protected ListAdapter(List<T> dataList) { throw new NotImplementedException(); }
    public override int GetCount() { throw new NotImplementedException(); }
    public T GetItem(int index) { throw new NotImplementedException(); }
    public void NotifyDataSetChanged(int index) { throw new NotImplementedException(); }
}

public class Container
{
    public GameObject model;
    public object tag;
    public int dataIndex;
    public bool isMeasured;
    public float width;
    public float height;
    public Action onRecycleContainer;
    public Container(GameObject prefab) { throw new NotImplementedException(); }
    public virtual void Measure(bool includeInactive = true) { throw new NotImplementedException(); }
}

public enum ContainerPivot
{
    None,
    Top,
    Center
}

// UI framework (issue 5): tab buttons, label styles, the sky backdrop's resizer, the 3D model
// renderer inside NGUI, the limit attribute of ToggleSliderModule (a PropertyAttribute once the
// engine stand-in has one).
public abstract class AbstractUIButtonStateHandler : MonoBehaviour
{
    public UIButton Button { get { throw new NotImplementedException(); } }
    public UILabel Label { get { throw new NotImplementedException(); } }
    protected abstract void StateChanged(UIButtonColor.State oldState, UIButtonColor.State newState);
}

public class UILabelStylesData : MonoBehaviour
{
    public class ColorAndEffectsStyle
    {
        public Color ColorTint;
    }

    public ColorAndEffectsStyle GetColorAndEffectsStyle(string styleName) { throw new NotImplementedException(); }
}

public class ResizeToParrent : MonoBehaviour
{
}

public class UiMeshRenderer : UIWidget
{
    public void RefreshRenderers(bool includeInactive = false) { throw new NotImplementedException(); }
}

public class LimitAttribute : Attribute
{
    public enum Type
    {
        Lower
    }

    public LimitAttribute(Type type, float limit) { throw new NotImplementedException(); }
}

// UI framework (issue 5): the reward items of the mystery boxes.
public class MysteryBoxItem : MonoBehaviour
{
    public enum Mode
    {
        Default,
        LevelUp
    }

    public class Wrapper
    {
        public RewardItem rewardItem;
    }

    public void Show(Wrapper item, Action callback) { throw new NotImplementedException(); }
    protected virtual void OnShow(Wrapper item, Action callback) { throw new NotImplementedException(); }
    protected void SpawnInstance(string resourceName, Action<GameObject> callback) { throw new NotImplementedException(); }
    public virtual void SetMode(Mode mode, Action callback = null) { throw new NotImplementedException(); }
}
