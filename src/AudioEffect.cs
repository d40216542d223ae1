/*
 * Plays effect clips through the AudioSource on this GameObject and applies the saved
 * "effectVolume", or 0.5 when none is saved. Start also publishes the component as the static
 * instance.
 */
using UnityEngine;

public class AudioEffect : MonoBehaviour
{
    public static AudioEffect instance;
    private AudioSource source;

    public AudioClip[] clips;
    public enum Names { jumpSound, groundSound, switcherOrTriggerSound }

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
        instance = this;
        SetVolume();
    }

    public void PlayOneShot(Names index)
    {
        // Each Names value is cast to an index into clips, so the clips must be listed in the
        // enum's order.
        source.PlayOneShot(clips[(int)index]);
    }

    public void SetVolume()
    {
        if(source == null)
        {
            source = GetComponent<AudioSource>();
        }

        if (PlayerPrefs.HasKey("effectVolume"))
        {
            source.volume = PlayerPrefs.GetFloat("effectVolume");
        }
        else
        {
            source.volume = 0.5f;
        }
    }
}
