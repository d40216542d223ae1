/*
 * At start, copies any saved "globalVolume" into AudioListener.volume; with none saved, the volume
 * stays as it is.
 */
using UnityEngine;

public class AudioGlobal : MonoBehaviour
{
    void Start()
    {
        if (PlayerPrefs.HasKey("globalVolume"))
        {
            AudioListener.volume = PlayerPrefs.GetFloat("globalVolume");
        }
    }
}
