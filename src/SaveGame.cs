using System;
using Newtonsoft.Json;
using Seltalio.Common.IO;
using UnityEngine;

/// <summary>
/// The player's device settings (sound, music, notifications, install date), kept as a file in the
/// player data folder. Changes to LocalSettings stay in memory until Save.
/// </summary>
public class SaveGame
{
    public class Settings
    {
        public bool toggleMusic = true;
        public bool toggleSound = true;
        public bool notificationsEnabled;
        public DateTime installDateTime = DateTime.Now;

        /// <summary>
        /// When this run of the game started; not stored.
        /// </summary>
        [JsonIgnore]
        public DateTime sessionStart = DateTime.Now;
    }

    private const string FILE_NAME = "local_settings.json";

    private static SaveGame _instance;

    private readonly string _folder = Application.persistentDataPath;

    /// <summary>
    /// The settings of the current player data folder.
    /// </summary>
    public static SaveGame instance
    {
        get
        {
            if (_instance == null || _instance._folder != Application.persistentDataPath)
            {
                _instance = new SaveGame();
            }
            return _instance;
        }
    }

    public Settings LocalSettings { get; private set; }

    /// <summary>
    /// The first run writes the file at once, so the install date is kept from then on.
    /// </summary>
    private SaveGame()
    {
        LocalSettings = JsonFile.Read<Settings>(FILE_NAME);
        if (LocalSettings == null)
        {
            Save(new Settings());
        }
    }

    public void Save(Settings settings)
    {
        LocalSettings = settings;
        JsonFile.Write(FILE_NAME, settings);
    }
}
