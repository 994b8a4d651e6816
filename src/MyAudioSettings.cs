/*
 * Holds the sound effect and background music switches as static ints (1 on, 0 off). Awake loads
 * them from PlayerPrefs, and the two toggle methods flip and save them.
 */
using UnityEngine;

public class MyAudioSettings : MonoBehaviour
{
    public static int background = 1;
    public static int soundEffects = 1;
    void Awake()
    {
        AudioListener.volume = 0;
        if (PlayerPrefs.HasKey("SFX"))
        {
            soundEffects = PlayerPrefs.GetInt("SFX");
        }

        if (PlayerPrefs.HasKey("BackgroundSound"))
        {
            background = PlayerPrefs.GetInt("BackgroundSound");
        }

        AudioListener.volume = 1;


    }

    /// <summary>
    /// Stores 1 minus the current value and returns it. With soundEffects 1, it saves 0.
    /// </summary>
    public static int ToggleSaveSoundEffectsSettings()
    {

        PlayerPrefs.SetInt("SFX", 1 - soundEffects);
        PlayerPrefs.Save();
        return PlayerPrefs.GetInt("SFX");
    }

    public static int ToggleSaveBackgroundSoundSettings()
    {
        PlayerPrefs.SetInt("BackgroundSound", 1 - background);
        PlayerPrefs.Save();
        return PlayerPrefs.GetInt("BackgroundSound");
    }

}
