/*
 * Plays one looping background track and short sound effects over two AudioSources, with separate
 * on/off switches kept in PlayerPrefs (both on by default). Awake registers the instance and loads
 * the switches, and the effect switch is mirrored into NGUITools.soundVolume (1 or 0). Music goes
 * through playBgMusicById, which remembers the requested id even while music is off, so turning
 * music back on can resume it; an id of 0 means no track.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{

    private bool bgMusicEnable, soundEffectEnable;
    private int currentBgMusicId;
    public AudioSource BgMusicPlayer;
    public AudioSource[] SoundEffectPlayer;

    private string KEY_SOUND_BG_ENABLE = "sound_bg_enable";
    private string KEY_SOUND_SE_ENABLE = "sound_se_enable";

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; getInstance rebuilds it through
    /// CommonFunc.CreateGameLogic when it is null.
    /// </summary>
    public static SoundPlayer m_Instance = null;

    void Awake()
    {
        m_Instance = this;

        bgMusicEnable = PlayerPrefs.GetInt(KEY_SOUND_BG_ENABLE, 1) == 1;
        soundEffectEnable = PlayerPrefs.GetInt(KEY_SOUND_SE_ENABLE, 1) == 1;

        if (soundEffectEnable)
        {
            NGUITools.soundVolume = 1;
        }
        else
        {
            NGUITools.soundVolume = 0;
        }
    }

    void OnDestroy()
    {
        m_Instance = null;
    }

    public static SoundPlayer getInstance()
    {
        if (m_Instance == null)
        {
            GameObject bobj = CommonFunc.CreateGameLogic();
            m_Instance = bobj.GetComponentInChildren<SoundPlayer>();
        }

        return m_Instance;
    }

    /// <summary>
    /// Uses the second source only while the first is playing, so if both are busy the second gets
    /// another overlapping one-shot; with fewer than two sources it returns null and the caller
    /// logs an error.
    /// </summary>
    private AudioSource getSoundEffectPlayer()
    {
        if (SoundEffectPlayer.Length < 2)
        {
            return null;
        }

        if (SoundEffectPlayer[0].isPlaying)
        {
            return SoundEffectPlayer[1];
        }
        return SoundEffectPlayer[0];
    }
    public void playBgMusicById(int soundId)
    {
        // Asking for the current track does not restart it.
        if (currentBgMusicId == soundId)
        {
            return;
        }
        // The id is recorded without loading a clip, so setBgMusicEnable(true) can start it later.
        if (!bgMusicEnable)
        {
            currentBgMusicId = soundId;
            return;
        }

        AudioClip clip = ResourceLoader.GetInstance().GetSoundAudioClipById(soundId);
        if (clip == null)
        {
            return;
        }

        if (BgMusicPlayer)
        {
            // The id is only stored once a clip loads and a player exists, so a failed request can
            // be retried.
            currentBgMusicId = soundId;
            BgMusicPlayer.loop = true;
            BgMusicPlayer.clip = clip;
            BgMusicPlayer.Play();
        }
        else
        {
            Debug.LogError("playBgMusicById " + soundId + " fail");
        }
    }

    public void PlayAudio()
    {
        audio.Play();
    }

    public void stopBgMusic()
    {
        if (BgMusicPlayer != null && BgMusicPlayer.isPlaying)
        {
            BgMusicPlayer.Stop();
        }
        // Resetting to 0 lets the same id play again later.
        currentBgMusicId = 0;
    }

   

    public void playSoundEffectByClip(AudioClip audioClip)
    {
        if (!soundEffectEnable)
        {
            return;
        }

        if (audioClip == null)
        {
            return;
        }

        AudioSource soundPlayer = getSoundEffectPlayer();
        if (soundPlayer)
        {
            soundPlayer.loop = false;
            soundPlayer.PlayOneShot(audioClip);
        }
        else
        {
            Debug.LogError("playSoundEffectByClip fail");
        }
    }

    public void playSoundEffectById(int soundId)
    {
        if (!soundEffectEnable)
        {
            return;
        }

        AudioClip audioClip = ResourceLoader.GetInstance().GetSoundAudioClipById(soundId);
        playSoundEffectByClip(audioClip);
    }

    public void setBgMusicEnable(bool isEnable)
    {
        bgMusicEnable = isEnable;
        PlayerPrefs.SetInt(KEY_SOUND_BG_ENABLE, isEnable ? 1 : 0);

        if (isEnable)
        {
            if (currentBgMusicId != 0)
            {
                // Clearing the id first gets past the same-id early return in playBgMusicById.
                int bgMusicId = currentBgMusicId;
                currentBgMusicId = 0;
                playBgMusicById(bgMusicId);
            }
        }
        else
        {
            // stopBgMusic resets the id, so it is restored here for a later re-enable.
            int lastBgMusicId = currentBgMusicId;
            stopBgMusic();
            currentBgMusicId = lastBgMusicId;
        }
    }

    public void setSoundEffectEnable(bool isEnable)
    {
        soundEffectEnable = isEnable;
        PlayerPrefs.SetInt(KEY_SOUND_SE_ENABLE, isEnable ? 1 : 0);

        if (isEnable)
        {
            NGUITools.soundVolume = 1;
        }
        else
        {
            NGUITools.soundVolume = 0;
        }
    }

    /// <summary>
    /// Each switch flips on its own, so if only one was on, the two trade places.
    /// </summary>
    public void switchSoundEnable()
    {
        setBgMusicEnable(!bgMusicEnable);
        setSoundEffectEnable(!soundEffectEnable);
    }

    public bool getBgMusicEnable()
    {
        return bgMusicEnable;
    }

    public bool getSoundEffectEnable()
    {
        return soundEffectEnable;
    }
}
