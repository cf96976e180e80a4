using UnityEngine;

/// <summary>
/// The sound effects of the first scene, kept across scenes, played through the AudioSource beside it.
/// </summary>
public class AudioSystem : MonoBehaviour
{
    public AudioClip menuClip;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    // The saved sound and music switches, applied once "BackGroundMusic" exists.
    void Start()
    {
        GetComponent<AudioSource>().mute = !SaveFileIndex.GetInstance()._isAudioOn;
        Tools.GetBackGroundMusic().GetComponent<AudioSource>().mute = !SaveFileIndex.GetInstance()._isMusicOn;
    }

    public void PlayMenuAudio()
    {
        GetComponent<AudioSource>().PlayOneShot(menuClip);
    }
}
