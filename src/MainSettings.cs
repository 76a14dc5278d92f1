using UnityEngine;
using lib;

/// <summary>
/// Singleton holding the app's settings: where lesson content lives and is fetched from, the sound
/// levels, and the way back from the irregular verbs and favourites screens.
/// </summary>
public class MainSettings : Singleton<MainSettings>
{
    // Folder the lesson packs are unpacked into; empty means Application.persistentDataPath.
    public string DEFAULT_PATH;
    // Content shipped with the app: packs count as present when their folder exists, and nothing
    // is downloaded.
    public bool EMBEDDED_ASSETS;
    // Address the packs are fetched from, as SERVER_URL + fileName.
    public string SERVER_URL = "http://localhost:8000/";

    [Range(0, 1)]
    public float musicVolume = 1f;
    [Range(0, 1)]
    public float SFXVolume = 1f;
    // The level a mute click put aside, brought back by the next click.
    [Range(0, 1)]
    public float SFXValue = 1f;

    // Opens the vocabulary with the favourites shown.
    public bool favouriteIsOn;
    // Set when the irregular verbs were opened from an activity, to go back to prevScene.
    public bool backToAct;
    public string prevScene;
    public string prevBundlePath;

    void Awake()
    {
        if (!claimInstance())
            return;

        if (string.IsNullOrEmpty(DEFAULT_PATH))
            DEFAULT_PATH = Application.persistentDataPath;
    }
}
