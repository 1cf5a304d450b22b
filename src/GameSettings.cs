/*
 * Holds game settings in one static instance. The settings are stored in obscured field types.
 * get() builds defaults on first use if nothing has been loaded. They are editor test values when
 * run in the editor, and plain defaults otherwise. The instance can be replaced from the server's
 * "GameSettings" data or reset to plain defaults.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using GameSparks.Core;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameSettings
{

    /// <summary>
    /// These initializers are the plain defaults: chat, ads and purchases off, betaPeriod on and an
    /// ad interval of 10.
    /// </summary>
    public ObscuredBool chatEnabled = false;
    public ObscuredBool chatGlobal = false;
    public ObscuredBool betaPeriod = true;
    public ObscuredBool betaActive = false;
    public ObscuredBool adsEnabled = false;
    public ObscuredBool iapEnabled = false;
    public ObscuredBool letRippedPlay = false;
    public ObscuredBool loadedFromServer = false;
    public ObscuredInt adInterval = 10;
    public List<ObscuredString> chatLanguages = new List<ObscuredString>();

    private static GameSettings gameSettings;

    /// <summary>
    /// Never returns null. If no load has run yet, it logs a warning and caches the default
    /// settings. Later calls then return that same object until a load method replaces it.
    /// </summary>
    public static GameSettings get()
    {
        if (gameSettings == null)
        {
            Debug.LogWarning("called get() on GameSettings while gameSettings has not yet been set!");
            gameSettings = getDefaultSettings(true);
        }
        return gameSettings;
    }

    private static GameSettings getDefaultSettings(bool editorCustom)
    {
        // Only when the flag is true and the game runs in the editor: chat on but not global, two
        // languages and betaActive set. Otherwise the plain defaults are used.
        if (editorCustom && Application.isEditor)
        {
            var settings = new GameSettings();
            settings.chatEnabled = true;
            settings.chatGlobal = false;
            settings.chatLanguages.Add("Swedish");
            settings.chatLanguages.Add("English");
            settings.betaActive = true;
            return settings;
        }

        return new GameSettings();
    }

    public static void loadGameSettingsFromServer(GSData gsData)
    {
        // A new instance is assigned first, so no value from an earlier load carries over.
        gameSettings = new GameSettings();
        try
        {
            gsData = gsData.GetGSData("GameSettings");
            // Reading .Value throws when a key is missing, and the catch below handles it.
            gameSettings.chatEnabled = gsData.GetBoolean("chatEnabled").Value;
            gameSettings.chatGlobal = gsData.GetBoolean("chatGlobal").Value;
            gameSettings.betaPeriod = gsData.GetBoolean("betaPeriod").Value;
            gameSettings.betaActive = gsData.GetBoolean("betaActive").Value;
            gameSettings.adsEnabled = gsData.GetBoolean("adsEnabled").Value;
            gameSettings.iapEnabled = gsData.GetBoolean("iapEnabled").Value;
            gameSettings.letRippedPlay = gsData.GetBoolean("letRippedPlay").Value;
            gameSettings.adInterval = gsData.GetInt("adInterval").Value;
            var rawLanguages = gsData.GetString("chatLanguages");
            // Splits only on a comma followed by a space, and drops empty entries. "Swedish,
            // English" gives two languages, but "Swedish,English" stays as one. Trim then strips
            // extra spaces, so "A ,  B" gives "A" and "B".
            var languages = new List<string>(rawLanguages.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries));
            foreach (var language in languages)
            {
                gameSettings.chatLanguages.Add(language.Trim());
            }

            H.print("Loaded settings from server!!");

        }
        catch (Exception e)
        {
            // After a failure, get() returns the plain defaults, not the editor ones. The original
            // exception is only logged, and the exception thrown carries a fixed message.
            gameSettings = new GameSettings();
            Debug.LogError(e);
            throw new Exception("Could not parse GameSettings from server!");
        }

    }

    /// <summary>
    /// Resets to the plain defaults, even in the editor.
    /// </summary>
    public static void loadGameSettingsLocal()
    {
        gameSettings = new GameSettings();
    }
}
