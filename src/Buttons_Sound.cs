/*
 * At Start, hooks every active Button found in the scene so that a click plays baseClip through
 * this object's AudioSource. Buttons created later get no sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buttons_Sound : MonoBehaviour
{
    public AudioSource source;
    public AudioClip baseClip;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();

        Button[] buttons = FindObjectsOfType<Button>();

        foreach(Button button in buttons)
        {
            button.onClick.AddListener(delegate
            {
                PlaySound(baseClip);
            });
        }
    }

    public void PlaySound(AudioClip clip)
    {
        source.PlayOneShot(clip);
    }
}
