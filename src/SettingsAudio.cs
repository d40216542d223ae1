/*
 * Binds four sliders to saved volume preferences. Start loads any saved values into the sliders,
 * then applies all four. The global volume goes straight to AudioListener.volume. The music,
 * effect and interface volumes are saved and pushed to every active AudioMusic, AudioEffect or
 * AudioInterface through their SetVolume.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsAudio : MonoBehaviour
{
    public static SettingsAudio instance;
    public Slider globalVolume, musicVolume, effectVolume, interfaceVolume;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("Started AudioSettings.");
        instance = this;

        // A slider with no saved key keeps its Inspector value, and the Set calls below save that
        // value, so every key exists after the first run.
        SetBaseValues();
        SetGlobalVolume();
        SetMusicVolume();
        SetEffectVolume();
        SetInterfaceVolume();

        // Listeners are attached last, so assigning slider values in SetBaseValues fires no
        // handler; later moves save and apply just that one volume.
        CreateListeners();
    }

    void CreateListeners()
    {
        globalVolume.onValueChanged.AddListener(delegate { SetGlobalVolume(); });
        musicVolume.onValueChanged.AddListener(delegate { SetMusicVolume(); });
        effectVolume.onValueChanged.AddListener(delegate { SetEffectVolume(); });
        interfaceVolume.onValueChanged.AddListener(delegate { SetInterfaceVolume(); });
    }

    void SetBaseValues()
    {
        if (PlayerPrefs.HasKey("globalVolume"))
        {
            globalVolume.value = PlayerPrefs.GetFloat("globalVolume");
        }
        if (PlayerPrefs.HasKey("musicVolume"))
        {
            musicVolume.value = PlayerPrefs.GetFloat("musicVolume");
        }
        if (PlayerPrefs.HasKey("effectVolume"))
        {
            effectVolume.value = PlayerPrefs.GetFloat("effectVolume");
        }
        if (PlayerPrefs.HasKey("interfaceVolume"))
        {
            interfaceVolume.value = PlayerPrefs.GetFloat("interfaceVolume");
        }
    }

    void SetGlobalVolume()
    {
        PlayerPrefs.SetFloat("globalVolume", globalVolume.value);
        PlayerPrefs.Save();
        AudioListener.volume = PlayerPrefs.GetFloat("globalVolume");
    }

    void SetMusicVolume()
    {
        PlayerPrefs.SetFloat("musicVolume", musicVolume.value);
        PlayerPrefs.Save();

        // Saving must come first, because SetVolume reads the preference rather than the slider.
        // Only active objects are found here; disabled sources pick the value up in their own
        // Start.
        AudioMusic[] objects = FindObjectsOfType<AudioMusic>();
        foreach(AudioMusic obj in objects)
        {
            obj.SetVolume();
        }
    }

    void SetEffectVolume()
    {
        PlayerPrefs.SetFloat("effectVolume", effectVolume.value);
        PlayerPrefs.Save();

        // Uses the same save-then-notify order as the music volume.
        AudioEffect[] objects = FindObjectsOfType<AudioEffect>();
        foreach (AudioEffect obj in objects)
        {
            obj.SetVolume();
        }
    }

    void SetInterfaceVolume()
    {
        PlayerPrefs.SetFloat("interfaceVolume", interfaceVolume.value);
        PlayerPrefs.Save();

        // The interface sources re-read "interfaceVolume", so it is saved before they are
        // notified.
        AudioInterface[] objects = FindObjectsOfType<AudioInterface>();
        foreach (AudioInterface obj in objects)
        {
            obj.SetVolume();
        }
    }
}
