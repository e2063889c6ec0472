/*
 * Static developer start-up options, exposed as properties over key-based Get and Set helpers,
 * with bools stored as 1 or 0 and enums as their int values. The helpers keep nothing: GetInt and
 * GetFloat return 0, GetString returns null, and the setters do nothing. Every getter therefore
 * yields its default, such as MainMenu for startUpMode, which makes
 * ConnectionStatusController.Start take its online-settings branch.
 */
using UnityEngine;

public static class DevStartUpData
{
    /// <summary>
    /// Each property reads and writes under its own key.
    /// </summary>
    private const string devIsLoggingEnabled = "devIsLogging_save_key";
    private const string devStartupflowSaveKey = "startupflow_save_key";
    private const string devLocalTitanSaveKey = "devLocalTitan_save_key";
    private const string devRemoteTitanSaveKey = "devRemoteTitan_save_key";
    private const string devOpponentSaveKey = "devOpponent_save_key";
    private const string devShowAllOrbs = "devShowAllOrbs_save_key";
    private const string devShowAIDecisionsSaveKey = "devShowAIDecisions_save_key";
    private const string devAIDifficultySaveKey = "devStartupAIDifficulty_save_key";

    /// <summary>
    /// Stored by int cast, so the order of the members fixes their stored numbers; MainMenu is 0.
    /// </summary>
    public enum DevStartUpMode
    {
        MainMenu,
        Lobby,
        InstantPlay,
    }

    public enum DevOpponent
    {
        None,
        PlayerVsAI,
        AiVsAi,
        PVP,
    }

    public static bool isLoggingEnabled
    {
        get
        {
            // Only a stored 1 reads as true; any other number reads as false.
            return GetInt(devIsLoggingEnabled) == 1;
        }
        set
        {
            SetInt(devIsLoggingEnabled, value ? 1 : 0);
        }
    }

    public static DevStartUpMode startUpMode
    {
        get
        {
            // The int is cast without a range check, so a number outside the enum gives an unnamed
            // value.
            return (DevStartUpMode)GetInt(devStartupflowSaveKey);
        }
        set
        {
            SetInt(devStartupflowSaveKey, (int)value);
        }
    }

    public static int localTitan
    {
        get
        {
            return GetInt(devLocalTitanSaveKey);
        }
        set
        {
            SetInt(devLocalTitanSaveKey, value);
        }
    }

    public static int remoteTitan
    {
        get
        {
            return GetInt(devRemoteTitanSaveKey);
        }
        set
        {
            SetInt(devRemoteTitanSaveKey, value);
        }
    }

    public static DevOpponent opponent
    {
        get
        {
            return (DevOpponent)GetInt(devOpponentSaveKey);
        }
        set
        {
            SetInt(devOpponentSaveKey, (int)value);
        }
    }

    public static bool showAllOrbs
    {
        get
        {
            return GetInt(devShowAllOrbs) == 1;
        }
        set
        {
            SetInt(devShowAllOrbs, value ? 1 : 0);
        }
    }

    public static bool showAIDecisions
    {
        get
        {
            return GetInt(devShowAIDecisionsSaveKey) == 1;
        }
        set
        {
            SetInt(devShowAIDecisionsSaveKey, value ? 1 : 0);
        }
    }

    public static float aiDifficulty
    {
        get
        {
            // No range rule applies here, and the value currently reads as 0f.
            return GetFloat(devAIDifficultySaveKey);
        }
        set
        {
            SetFloat(devAIDifficultySaveKey, value);
        }
    }

    public static string GetString(string saveKey)
    {
        return null;
    }

    public static void SetString(string saveKey, string value)
    {

    }

    public static int GetInt(string saveKey)
    {
        return 0;
    }

    public static void SetInt(string saveKey, int value)
    {

    }

    public static float GetFloat(string saveKey)
    {
        return 0f;
    }

    public static void SetFloat(string saveKey, float value)
    {

    }

}
