using UnityEngine;

/// <summary>
/// 这里主要用来接收一次性的音效Play
/// </summary>
public class GameAudioPlayOnShot : MonoBehaviour
{

    public AudioSource curAudio;
    static GameAudioPlayOnShot instance;
    /// <summary>
    /// Returns the first instance that woke; if none exists yet, it builds a host object and adds
    /// this component to it, which adds its own source.
    /// </summary>
    public static GameAudioPlayOnShot sharedInstance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("AudioSource").AddComponent<GameAudioPlayOnShot>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // Only the first instance to wake is registered and kept; a later copy destroys itself.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        // The object that sharedInstance builds has no source yet.
        if (curAudio == null)
        {
            curAudio = gameObject.AddComponent<AudioSource>();
        }

        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// path 的格式为 bodong/1.wav
    /// </summary>
    /// <param name="path"></param>
    public void PlayOneShot(string path)
    {
        // The clip is looked up under a Resources folder beneath this prefix.
        string fullPath = "music/yinxiao/" + path;
        curAudio.clip = Resources.Load(fullPath, typeof(AudioClip)) as AudioClip;
        // PlayOneShot lets a new sound overlap ones already playing on the same source.
        curAudio.PlayOneShot(curAudio.clip);
    }
}
