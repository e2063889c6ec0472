/*
 * Holds the JSON-serialized settings for one tutorial story step: its appear and disappear
 * triggers, a screen element to focus, time scale, text box offset and an ordered list of actions.
 * Newtonsoft.Json skips the editor-only foldOut flag and the computed focusText. focusText looks
 * text up by the ID that InitStrings stores, so InitStrings must run first.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

public class TutorialStoryData
{
    public bool isOngoing;
    public bool isInteractable;
    public bool activeAI;
    public string referenceName = "New Story";
    public TutorialStoryTriggerData appear = new TutorialStoryTriggerData(TutorialStoryTriggerData.TutorialTriggerType.Instant);
    public TutorialStoryTriggerData disappear = new TutorialStoryTriggerData(TutorialStoryTriggerData.TutorialTriggerType.OnClick);
    public int exclusiveLane = -1;
    public float textBoxVertOffset;
    public bool handToLocal = true;
    public float timeScale = 1.0f;
    public TutorialStoryFocusType focus;
    [JsonIgnore]
    public bool foldOut;
    public string focusTextStringID;
    public TutorialStoryActionData[] actions = new TutorialStoryActionData[0];

    [JsonIgnore]
    public string focusText
    {
        get
        {
            // Reads text through the stored ID rather than storing text, so focusTextStringID must
            // already be set.
            return Strings.Get(focusTextStringID);
        }
    }

    public void InitStrings(int tutorialID, int index)
    {
        try
        {
            // The key is built from both numbers, so tutorial 3, story 2 gives
            // TUT_3_STORY_2_FOCUS_TEXT.
            focusTextStringID = "TUT_" + tutorialID + "_STORY_" + index + "_FOCUS_TEXT";
        }
        catch (Exception)
        {
        }
    }

    public enum TutorialStoryFocusType
    {
        None,
        UnitOrb,
        SpellOrb,
        ManaBar,
        HealthBar,
        DragUnit,
        DragSpell,
        CapturingUnit,
        EnemyBase,
        CannonsAndPlayerBase,
        CannonsAndEnemyBase,
        ManaBundle,
        TitanPower,
        Cannons,
        BattelingUnits,
        Nothing,
        UnitSlots,
        SpellSlots,
        LocalTitan,
        RemoteTitan,
        EnemyDamageMarker,
        ManaBundleCharges,
        TitanPowerCharges
    }
}
