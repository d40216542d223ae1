/*
 * Toggles a laser on or off each time a Player-tagged collider enters its trigger, swapping the
 * generator's material and playing the matching clip. Start always puts it in the off state,
 * whatever isEnabled holds in the inspector.
 */
using UnityEngine;

public class LaserGenerator : MonoBehaviour
{
    //Materials
    [Header("Materials")]
    public Material disabled;
    public Material enabled;

    //Dependency
    [Header("Dependencies")]
    public GameObject laser;

    //Sound
    public AudioSource audioSource;
    public AudioClip onClip;
    public AudioClip offClip;

    //Status
    public bool isEnabled = false;

    private void Start()
    {
        // Start sets the same off state as DisableGenerator but without playing offClip.
        GetComponent<Renderer>().material = disabled;
        laser.SetActive(false);
        isEnabled = false;
    }

    /// <summary>
    /// DisableGenerator and EnableGenerator keep material, isEnabled and the laser's active state
    /// in step.
    /// </summary>
    public void DisableGenerator()
    {
        GetComponent<Renderer>().material = disabled;
        isEnabled = false;
        laser.SetActive(false);

        audioSource.PlayOneShot(offClip);
    }

    public void EnableGenerator()
    {
        GetComponent<Renderer>().material = enabled;
        isEnabled = true;
        laser.SetActive(true);

        audioSource.PlayOneShot(onClip);
    }

    /// <summary>
    /// Each entry flips the state, so a second entry undoes the first.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            if(isEnabled)
            {
                DisableGenerator();
            }
            else
            {
                EnableGenerator();
            }
        }
    }
}
