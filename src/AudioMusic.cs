/*
 * Holds the music AudioSource, publishes it through the static instance set in Start, and plays
 * clips by Names index. Its volume comes from "musicVolume", with 0.5 as the default.
 */
using UnityEngine;

public class AudioMusic : MonoBehaviour
{
    public static AudioMusic instance;
    private AudioSource source;

    public AudioClip[] clips;
    /// <summary>
    /// These are nine names, each an index into clips, so the array needs an entry at every
    /// position up to game_6 in this order.
    /// </summary>
    public enum Names { menu_1, menu_2, menu_3, game_1, game_2, game_3, game_4, game_5, game_6 }

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        instance = this;
        SetVolume();
    }

    public void PlayOneShot(Names index)
    {
        source.PlayOneShot(clips[(int)index]);
    }

    public void SetVolume()
    {
        if (source == null)
        {
            source = GetComponent<AudioSource>();
        }

        if (PlayerPrefs.HasKey("musicVolume"))
        {
            source.volume = PlayerPrefs.GetFloat("musicVolume");
        }
        else
        {
            source.volume = 0.5f;
        }
    }
}
