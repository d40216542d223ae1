using UnityEngine;

/// <summary>
/// A toggle switch. Each time a Player- or Box-tagged collider enters, isPushedDown flips, the
/// switch model moves between its down and up offsets and the switch sound plays. Every frame the
/// target object's active state is set to isPushedDown, or to its opposite when disableOnPush is
/// set.
/// </summary>
public class SwitchDisableObject : MonoBehaviour
{
    //Dependencies
    public Transform switcher;
    public Transform objectToActOn;
    public bool disableOnPush = false;

    //Sound
    [Header("Audio")]
    public AudioClip pushDownSound;
    public AudioClip pushUpSound;
    public AudioSource audioSource;

    //Status
    public bool isPushedDown = false;

    private void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player" || col.tag == "Box")
        {
            if(!isPushedDown)
            {
                isPushedDown = true;
                switcher.localPosition = new Vector3(0f, -0.35f, 0f);
            }
            else
            {
                isPushedDown = false;
                switcher.localPosition = new Vector3(0f, -0.25f, 0f);
            }

            // The sound comes from an AudioEffect on this object or one of its children.
            GetComponentInChildren<AudioEffect>().PlayOneShot(AudioEffect.Names.switcherOrTriggerSound);
        }
    }

    private void Update()
    {
        ActOnObject(isPushedDown);       
    }

    private void ActOnObject(bool status)
    {
        if(disableOnPush)
        {
            // Because this runs every frame, any other change to the target's active state is
            // overwritten.
            objectToActOn.gameObject.SetActive(!status);
        }
        else
        {
            objectToActOn.gameObject.SetActive(status);  
        }
    }
}
