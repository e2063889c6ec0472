// TEMPORARY (menu screens, issue 10): declarations of what the titan selector, the deck, the
// ancients, the skill tree and the profile use from classes other people write, so that these files
// compile on their own. The lead deletes this file at merge; each entry names where the real one
// must come from. Nothing here runs.
using System;
using System.Collections.Generic;
using UnityEngine;

// Player model + GameManager (issue 4, /work/wt/model).
public class GameManager : MonoBehaviour
{
    public static GameManager instance { get; private set; }
    public LocalPlayerManager PlayerProfile;
    public TutorialManager TutorialManager;
    public GameData GameData { get; private set; }
}

public class LocalPlayer
{
    public enum ExperienceType { Normal, Paragon }
    public static readonly UpgradeablesConstants[] UpgradeablesTypes = new UpgradeablesConstants[0];
    public int SkillUnlockedSoFar;
    public bool TutorialCompleted;
    public IDictionary<GameCurrencyConstants, int> currency;
    public IDictionary<UpgradeablesConstants, int> CurrentUpgradeValues;
    public IDictionary<UpgradeablesConstants, int> MaximumUpgradeValues;
    public Dictionary<ExperienceType, LevelUpData> levels;
    public Dictionary<TitanData, TitanSelection> OwnedTitans;
    public TitanSelection SelectedTitan;
    public IDictionary<AncientUnit, AncientUnitSelection> AncientUnitSelections;
    public HashSet<string> TipsSeen;
}

public class TitanSelection
{
    public class TitanSkinInfo
    {
        public TitanSkinData skin;
        public bool IslandMasteryUnlocked;
        public int Progress;
        public Dictionary<GameCurrencyConstants, int> UnlockPrice;
    }

    public Titan Titan;
    public List<int> SkillSelections;
    public List<TitanSkinInfo> OwnedSkins;
    public TitanSkinInfo SelectedSkinInfo;
}

public class Titan
{
    public TitanData titanData;
    public List<UnitData> units;
    public List<SpellData> spells;
}

public class AncientUnit
{
    public UnitData unitData;
    public AncientProperties.AncientProperty metaData;
}

public class AncientUnitSelection
{
    public AncientUnit unit;
    public int UpgradeLevel;
    public int AncientTokens;
}

// UI framework (issue 5, /work/wt/ui): UIController and its nested managers, screens and popups.
public class UIController : MonoBehaviour
{
    public static UIController instance;
    public ScreenManager screenManager;
    public OtherPopUpManager otherPopupManager;

    public class UIModule : MonoBehaviour
    {
        public virtual void Init() { throw new NotImplementedException(); }
        public virtual void Show(Action callback = null) { throw new NotImplementedException(); }
        public virtual void Hide() { throw new NotImplementedException(); }
        public virtual void OnBackPressed(bool removeFromStack) { throw new NotImplementedException(); }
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

        public void PushScreen<T>(Action<T> onShown) where T : UIScreen { throw new NotImplementedException(); }
    }

    public class OtherPopUpManager
    {
        public class Popup : UIModule
        {
            public enum ModalState { ModalBlock }
            protected Action<Action> HideAction { get; set; }
            public void Show(bool scaleIn, ModalState modalState) { throw new NotImplementedException(); }
        }

        public void ActivateBlocker(bool on = true, bool spinner = true, bool background = true, Action onClick = null) { throw new NotImplementedException(); }
        public void FadeUI(float duration, Action<Action> onFullyFaded) { throw new NotImplementedException(); }
        public void ValidateIfNotEnoughCurrency(int amount, GameCurrencyConstants currency, Action<bool> onResult, Action onClose = null) { throw new NotImplementedException(); }
        public void ConfirmPurchaseWrapper(bool valid, string itemName, int price, GameCurrencyConstants currency, Action onConfirm, Action onCancel = null) { throw new NotImplementedException(); }
        public void CreateUpgradeAncientPopup(AncientUnitSelection selection, Action<Action> purchaseAction, Action<Action> hideAction) { throw new NotImplementedException(); }
        public void CreateAncientUnlockPopup(string title, string message, string okText, Action<Action> hideAction) { throw new NotImplementedException(); }
        public void CreateMysteryBoxClaimPopup(string title, string message, string okText, Action<Action> hideAction) { throw new NotImplementedException(); }
        public Func<Transform[]> CreateTutorialHighlightPopup(Transform[] transforms) { throw new NotImplementedException(); }
    }
}

public class FrontScreen : UIController.ScreenManager.UIScreen
{
}

public abstract class AbstractUIButtonStateHandler : MonoBehaviour
{
    public UIButton Button;
    public UILabel Label;
}

public class UILabelStylesData : MonoBehaviour
{
    public class ColorAndEffectsStyle
    {
        public Color ColorTint;
    }

    public ColorAndEffectsStyle GetColorAndEffectsStyle(string styleName) { throw new NotImplementedException(); }
}

public class UiMeshRenderer : MonoBehaviour
{
    public void RefreshRenderers(bool includeInactive = true) { throw new NotImplementedException(); }
}

public abstract class MysteryBoxItem : MonoBehaviour
{
    public enum Mode { LevelUp }
    public virtual void SetMode(Mode mode, Action callback = null) { throw new NotImplementedException(); }
}

// A global type: most cells name it without `using Seltalio.Common.UI`.
public class ScrollView : MonoBehaviour
{
    public UIPanel rootPanel;
    public Transform rootPanelTransform;
    public UIScrollView uiScrollView;
    public void SetAdapter(Seltalio.Common.UI.AbstractListAdapter adapter) { throw new NotImplementedException(); }
    public List<Seltalio.Common.UI.Container> GetActiveContainers() { throw new NotImplementedException(); }
    public void SetSelection(int dataIndex, Seltalio.Common.UI.ContainerPivot pivot, float offset = 0f) { throw new NotImplementedException(); }
}

namespace Seltalio.Common.UI
{
    public enum ContainerPivot { None, Top, Center, BottomRight }

    public class Container
    {
        public GameObject model;
        public Transform modelTransform;
        public object tag;
        public int dataIndex;
        public bool isMeasured;
        public float top, bottom, height;
        public Container(GameObject prefab) { throw new NotImplementedException(); }
        public virtual void Measure(bool includeInactive = true) { throw new NotImplementedException(); }
    }

    public abstract class AbstractListAdapter
    {
        public abstract int GetCount();
        public abstract Container GetContainer(Container container, int dataIndex, bool isMeasurePass = false);
        public virtual int GetModelType(int index) { throw new NotImplementedException(); }
    }

    public abstract class ListAdapter<T> : AbstractListAdapter
    {
        protected List<T> _dataList;
        protected ListAdapter(List<T> dataList) { throw new NotImplementedException(); }
        public override int GetCount() { throw new NotImplementedException(); }
        public T GetItem(int index) { throw new NotImplementedException(); }
    }
}

// VFX/audio (issue 14, /work/wt/vfx): the menu clips, a unit's clips and the asset bundle manager.
public class TitanAudioManager : MonoBehaviour
{
    public class MainMenuAudio
    {
        public AudioClipData uiButtonMain, uiButtonSelect, uiButtonSub, uiButtonSubback, uiButtonTab,
            uiSelectSkill, uiSelectTitanOutfit, uiSelectUnitOrSpell, Unlock_Titan_Or_Outfit,
            OnNormalPopupOpen, OnNormalPopupClose, OnAncientUpgrade;
    }

    public class UnitAudio
    {
        public AudioClipData attack;
    }

    public static MainMenuAudio GetMainMenuAudio() { throw new NotImplementedException(); }
    public static UnitAudio GetUnitAudio(int unitID) { throw new NotImplementedException(); }
}

public class AudioClipData
{
    public void Play(float pan = 0f) { throw new NotImplementedException(); }
    public void Stop(float fade = 0f, float delay = 0f) { throw new NotImplementedException(); }
}

namespace AssetBundles
{
    public class UnityAssetBundleManager : Lanveren<UnityAssetBundleManager>
    {
        public AssetBundleLoadAssetOperation LoadAssetAsync(string bundleName, string assetName, Type type) { throw new NotImplementedException(); }
    }
}

// HUD (issue 8, /work/wt/hud): the icon sheet interface (SkillIcons implements it).
public interface UIAbstractOrbIconController
{
    Sprite GetSprite(int orbID);
}
