/*
 * Keeps one audio holder that persists across scene loads, with sixteen named sources and two
 * volume values. Callers reach it through sharedInstance, which builds a host object when none
 * exists yet; Awake registers the first copy and destroys any later one. Play, Pause and Stop act
 * on whatever source is passed in, while Mute sets the mute flag on each of the sixteen named
 * sources at once.
 */
using UnityEngine;

/// <summary>
/// GameAudio 单例化
/// </summary>

public class GameAudioYinXiao : MonoBehaviour
{
    /// <summary>
    /// Both volumes start at full (1.0) and change only when InitSoundVolume finds a stored value.
    /// </summary>
    public float musicValue = 1.0f;
    public float soundValue = 1.0f;
    static GameAudioYinXiao instance;
    public static GameAudioYinXiao sharedInstance
    {
        get
        {
            if (instance == null)
            {
                // Awake runs during AddComponent on the new active object, so it sets instance
                // before this assignment does.
                instance = new GameObject("AudioYinXiao").AddComponent<GameAudioYinXiao>();
            }
            return instance;
        }
    }

    public AudioSource Music_300;
    public AudioSource Music_301;
    public AudioSource Music_302;
    public AudioSource Music_303;
    public AudioSource Music_304;
    public AudioSource Music_305;
    public AudioSource Music_306;
    public AudioSource Music_307;
    public AudioSource Music_308;
    public AudioSource Music_310;
    public AudioSource Music_311;
    public AudioSource Music_312;
    public AudioSource Music_313;
    public AudioSource Music_314;
    public AudioSource Music_315;
    public AudioSource Music_316;  

    /// <summary>
    /// Each volume is overwritten only when its PlayerPrefs key exists, so a missing key keeps the
    /// current field value rather than resetting it to 1.0.
    /// </summary>
    void InitSoundVolume()
    {
        if (PlayerPrefs.HasKey("SOUND_VOLUMN"))
        {
            soundValue = PlayerPrefs.GetFloat("SOUND_VOLUMN", 1.0f);
        }
        if (PlayerPrefs.HasKey("MUSIC_VOLUMN"))
        {
            musicValue = PlayerPrefs.GetFloat("MUSIC_VOLUMN", 1.0f);
        }
    }

    /// <summary>
    /// Only the first awakened copy becomes the shared instance and is kept across scene loads;
    /// a later copy destroys itself.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    public void Mute(bool isClose)
    {
        Music_300.mute = isClose;
        Music_301.mute = isClose;
        Music_302.mute = isClose;
        Music_303.mute = isClose;
        Music_304.mute = isClose;
        Music_305.mute = isClose;
        Music_306.mute = isClose;
        Music_307.mute = isClose;
        Music_308.mute = isClose;
        Music_310.mute = isClose;
        Music_311.mute = isClose;
        Music_312.mute = isClose;
        Music_313.mute = isClose;
        Music_314.mute = isClose;
        Music_315.mute = isClose;
        Music_316.mute = isClose;  
    }

    public void Play(UnityEngine.AudioSource Music)
    {
        Music.Play();
    }

    /// <summary>
    /// Checking isPlaying first means a call on an idle source does nothing.
    /// </summary>
    public void Pause(UnityEngine.AudioSource Music)
    {
        if (Music.isPlaying)
        {
            Music.Pause();
        }
    }

    /// <summary>
    /// Like Pause, a source that is not playing is left untouched.
    /// </summary>
    public void Stop(UnityEngine.AudioSource Music)
    {
        if (Music.isPlaying)
        {
            Music.Stop();
        }
    }



    public void PauseOrStartAllMusic(bool IsPause)
    {
       
    }

    // Update is called once per frame
    void Update()
    {
    }
}
