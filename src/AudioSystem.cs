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

    public void PlayMenuAudio()
    {
        GetComponent<AudioSource>().PlayOneShot(menuClip);
    }
}
