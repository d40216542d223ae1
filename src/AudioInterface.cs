/*
 * Plays interface clips by Names index through this object's AudioSource and applies the saved
 * "interfaceVolume", or 0.75 when none is saved.
 */
using UnityEngine;

public class AudioInterface : MonoBehaviour
{
    public static AudioInterface instance;
    private AudioSource source;

    public AudioClip[] clips;
    public enum Names { build, press_1, press_2 }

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
        // SettingsAudio can call SetVolume on any instance it finds, possibly before Start has
        // run, so the source is fetched here if still unset.
        if (source == null)
        {
            source = GetComponent<AudioSource>();
        }

        if (PlayerPrefs.HasKey("interfaceVolume"))
        {
            source.volume = PlayerPrefs.GetFloat("interfaceVolume");
        }
        else
        {
            source.volume = 0.75f;
        }
    }
}
