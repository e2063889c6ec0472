// TEMPORARY (player model + offline server, issue 4): declarations of what the model, the offline
// server and GameManager use from classes other people write, so that these files compile on their
// own. The lead deletes this file at merge; each entry names where the real one must come from.
using System;
using System.Collections.Generic;

// Namespaces that only need to exist (usings in LocalPlayerManager, TutorialManager, GameEvents,
// ActionQueue); they hold no types the game uses and need a permanent home.
namespace ArmyGeneral.Server { }
namespace ArmyGeneralServerScripts { }
namespace Seltalio.ChartBoost { }
namespace Seltalio.Plugins.Utilities { }
namespace ItemConstants { }

// NGUI stand-in: UITweener.duration, Play(bool), Sample(float, bool) (ExtensionMethods.Delay).
public abstract class UITweener : UnityEngine.MonoBehaviour
{
    public float duration = 1f;
    public void Play(bool forward) { }
    public void Sample(float factor, bool isFinished) { }
}

// UI framework (issue 5): UIController.instance.otherPopupManager.CreateErrorPopup
// (DownloadResultExtensions).
public class UIController : UnityEngine.MonoBehaviour
{
    public static UIController instance;
    public OtherPopUpManager otherPopupManager;

    public class OtherPopUpManager
    {
        public void CreateErrorPopup(string title, string message, string hideText, Action<Action> hideAction, string errorCode) { throw new NotImplementedException(); }
    }
}

// Social (issue 12): the manager GameManager holds.
public class SocialManager
{
}

// Match flow (issue 6): the battle report of a match (GameResults, GameEvents.LogBattleReport).
public class BattleReport
{
    public class BattleEvent
    {
        public string eventName;
        public string total;
    }

    public List<BattleEvent> events;
}

// Match and units (issues 6, 7): the classes the static data (SpellData, SpellEffect, UnitAbility,
// the conditions) and PlayerResult name.
public class PlayerController : UnityEngine.MonoBehaviour
{
}

public class UnitController : UnityEngine.MonoBehaviour
{
}

public class LaneController : UnityEngine.MonoBehaviour
{
    public ConditionController conditionController;
}

public abstract class AbilityEffect
{
}

public enum TitanState
{
    ReactionPositive
}

// UI framework: UIMappings.KAssetManager.IconTypes, read from the static data (GameplayTips,
// SkillPointData, DestructibleStatTypeEnumProperties).
public class UIMappings
{
    public class KAssetManager
    {
        public enum IconTypes
        {
            Spells, Skills, Upgrades, Units, TitanIcons, Ancients
        }
    }
}

// Match flow (issue 6): the tutorial matches of the static data, with the fields the model, the
// data and the tutorial read (CoreGameTutorialController.cs holds the real ones).
public class TutorialMatchData
{
    public int ID;
    public TutorialRuleData rules = new TutorialRuleData();
    public TutorialUIUnlockData[] uiUnlockData = new TutorialUIUnlockData[0];
}

public class TutorialRuleData
{
    public UnitReference[] ancientUnits = new UnitReference[0];
    public UnitReference[] playerUnits = new UnitReference[0];
    public SpellReference[] playerSpells = new SpellReference[0];
}

public class TutorialUIUnlockData
{
    public List<string> tipsIDs = new List<string>();
}

// Match flow (issue 6): one player's results of a match, as GameData.ConvertBack and GameOverData
// read them (PlayerResult.cs holds the real one).
public class PlayerResult
{
    public enum GameStateType
    {
        Win = 1,
        Lose = 2
    }

    public int startingHP { get; private set; }
    public int currentHP { get; private set; }
    public int orbsUsedCount { get; private set; }
    public int titanPowerUsed { get; private set; }
    public int manaChargeUsed { get; private set; }
    public float matchmakingRating { get; private set; }
    public bool isAI { get; private set; }
    public GameStateType gameStateType { get; private set; }
}

// Units (issue 7): what SpellData and the conditions use of the lanes, the conditions and the
// network clock; the stat spell effect UnitSpellData looks for.
public class ConditionController
{
    public void AddCondition(DestructibleCondition condition) { throw new NotImplementedException(); }
}

public abstract class SpellEffectStatChange : SpellEffect
{
    public DestructibleStatType statType;
}

public class TimeManager : NetworkSingleTon<TimeManager>
{
    public double networkTime;
}

// The maker's JSON library: the date converter TitanJsonSerializer sets on DateTime members (the
// static data has none).
namespace Seltalio.Common.JsonUtil.Converters
{
    public class UniversalDateTimeConverter : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(Type objectType) { throw new NotImplementedException(); }
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, Newtonsoft.Json.JsonSerializer serializer) { throw new NotImplementedException(); }
        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, Newtonsoft.Json.JsonSerializer serializer) { throw new NotImplementedException(); }
    }
}
