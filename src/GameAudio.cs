/*
 * Keeps one persistent background-music player. The first GameAudio to wake becomes the shared
 * instance, or sharedInstance creates one on a new "Audio" object on first access. Play loads a
 * looping clip from Resources into its AudioSource.
 */
using UnityEngine;

/// <summary>
/// GameAudio 单例化，背景音乐
/// </summary>
public class GameAudio : MonoBehaviour
{
    static GameAudio instance;
    public static GameAudio sharedInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("Audio").AddComponent<GameAudio>();
            }
            return instance;
        }
    }

    public AudioSource bgm_cur;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            // Any later copy destroys its GameObject and returns before adding an AudioSource or
            // surviving loads.
            Destroy(gameObject);
            return;
        }
        if (bgm_cur == null)
        {
            bgm_cur = gameObject.AddComponent<AudioSource>();
        }

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 曲目在 Resources/music/bgm/ 下，例如 "004"
    /// </summary>
    public void Play(string trackName)
    {
        // An unknown track name gives a null clip, so nothing plays.
        bgm_cur.clip = Resources.Load("music/bgm/" + trackName, typeof(AudioClip)) as AudioClip;
        bgm_cur.loop = true;
        bgm_cur.Play();
    }
}
