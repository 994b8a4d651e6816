using UnityEngine;

/// <summary>
/// Plays the game's sounds as MyAudioSettings allows: sound effects while soundEffects is 1, the
/// background music while background is 1.
/// </summary>
public class PlaySound : MonoBehaviour {

    public static PlaySound instance;

    public AudioSource buttonSound, planeSound, flySound, bgMusic;

    void Awake()
    {
        instance = this;
    }

    // Applies the saved settings, so the music plays from launch when it is on.
    void Start()
    {
        PlaneSoundCheck();
        flySoundCheck();
        BgMusicCheck();
    }

    public void PlayButtonSound()
    {
        if (MyAudioSettings.soundEffects == 1)
        {
            buttonSound.Play();
        }
    }

    public void PlaneSoundCheck()
    {
        planeSound.mute = MyAudioSettings.soundEffects == 0;
    }

    public void flySoundCheck()
    {
        flySound.mute = MyAudioSettings.soundEffects == 0;
    }

    public void BgMusicCheck()
    {
        if (MyAudioSettings.background == 1)
        {
            if (!bgMusic.isPlaying) bgMusic.Play();
        }
        else
        {
            bgMusic.Stop();
        }
    }
}
