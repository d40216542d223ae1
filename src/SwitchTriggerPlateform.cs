using UnityEngine;

/// <summary>
/// A toggle switch that freezes or unfreezes a platform. Each time a Player- or Box-tagged collider
/// enters, isPushedDown flips, the switch model moves down or up and the switch sound plays through
/// a child AudioEffect. Each frame isPushedDown is copied into isFrozen of the platform's
/// PlateformHorizontal, PlateformVertical or move_wait, whichever is found first in that order.
/// </summary>
public class SwitchTriggerPlateform : MonoBehaviour
{
    //Dependencies
    public Transform switcher;
    public Transform plateformToActOn;

    //Sound
    [Header("Audio")]
    public AudioClip pushDownSound;
    public AudioClip pushUpSound;
    public AudioSource audioSource;
    

    public bool isPushedDown = false;

    private void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player" || col.tag == "Box")
        {
            // Unlike the held button, the state stays after the collider leaves; a second entry
            // releases it.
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

            GetComponentInChildren<AudioEffect>().PlayOneShot(AudioEffect.Names.switcherOrTriggerSound);
        }
    }

    private void Update()
    {
        ActOnPlateform(isPushedDown);       
    }

    private void ActOnPlateform(bool status)
    {
        // The component is looked up again every frame rather than cached.
        if(plateformToActOn.GetComponent<PlateformHorizontal>())
        {
            plateformToActOn.GetComponent<PlateformHorizontal>().isFrozen = status;
        }
        else if(plateformToActOn.GetComponent<PlateformVertical>())
        {
            plateformToActOn.GetComponent<PlateformVertical>().isFrozen = status;
        }
        else if(plateformToActOn.GetComponent<move_wait>())
        {
            plateformToActOn.GetComponent<move_wait>().isFrozen = status;
        }
    }
}
