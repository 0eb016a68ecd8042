/*
 * Controls the music and sound categories of AudioController and keeps their volumes in
 * BaseDataManager's persistent object. Start applies the saved volumes and plays the start track.
 * The volume and enabled properties write the saved value and apply it at once. pauseAllMusic
 * mutes both categories without touching the saved values, and restoreMusic reapplies them only
 * while a pause is pending.
 */
using UnityEngine;

public class SoundManager : CustomUnitySingletonPersistent<SoundManager>
{
    private const string startMusicName = "AmbianceMusic1";
    private const string musicCategoryName = "Music";
    private const string soundCategoryName = "Sound";

    /// <summary>
    /// True between pauseAllMusic and the next restoreMusic; setting a volume property does not
    /// clear it.
    /// </summary>
    internal bool isPaused;

    public void pauseAllMusic()
    {
        isPaused = true;
        // Volumes are set to 0 instead of stopping playback, so the saved volumes stay intact for
        // restoreMusic.
        AudioController.SetCategoryVolume(musicCategoryName, 0);
        AudioController.SetCategoryVolume(soundCategoryName, 0);
    }

    public void restoreMusic()
    {
        if (isPaused)
        {
            isPaused = false;
            AudioController.SetCategoryVolume(musicCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume);
            AudioController.SetCategoryVolume(soundCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume);
        }
    }

    public float musicVolume
    {
        get
        {
            return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume;
        }
        set
        {
            CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume = value;
            AudioController.SetCategoryVolume(musicCategoryName, value);

            // Setting any music volume, 0 included, starts the start track if it is not already
            // playing.
            if (!AudioController.IsPlaying(startMusicName))
            {
                AudioController.PlayMusic(startMusicName);
            }
        }
    }
    public float soundVolume
    {
        get
        {
            return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume;
        }
        set
        {
            CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume = value;
            AudioController.SetCategoryVolume(soundCategoryName, value);
        }
    }

    public bool musicEnabled
    {
        get
        {
            // Uses a threshold of 0.1: a saved volume of 0.05 reads as disabled and 0.5 as
            // enabled.
            return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume > 0.1f;
        } 
        set
        {
            // Writes full volume 1 or silence 0, replacing any level in between. It goes through
            // musicVolume, so the start track begins if it is not already playing.
            musicVolume = value ? 1 : 0;
        }
    }

    public bool soundEnabled
    {
        get
        {
            return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume > 0.1f;
        }
        set
        {
            soundVolume = value ? 1 : 0;
        }
    }

    protected override void Start()
    {
        AudioController.SetCategoryVolume(musicCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume);
        AudioController.SetCategoryVolume(soundCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume);
        AudioController.PlayMusic(startMusicName);
    }

    public void restartMusic()
    {
        AudioController.PlayMusic(startMusicName);
    }
}
