/*
 * Acts as a pressure button. While a collider tagged Player or Box stays in its trigger, the
 * button model is lowered and the linked platform is frozen; when that collider leaves, both are
 * released. The platform is checked for a PlateformHorizontal, PlateformVertical or move_wait
 * component, in that order, and only the first one found gets its isFrozen flag set each frame.
 */
using UnityEngine;

public class ButtonTriggerPlateform : MonoBehaviour
{
    //Dependencies
    public Transform button;
    public Transform plateformToActOn;

    //Sound
    [Header("Audio")]
    public AudioClip pushDownSound;
    public AudioClip pushUpSound;
    public AudioSource audioSource;

    //Status
    public bool isPushedDown = false;

    private void OnTriggerStay(Collider col)
    {
        if(col.tag == "Player" || col.tag == "Box")
        {
            isPushedDown = true;
            // Only the local y offset changes: -0.35 when pressed and -0.25 when released,
            // relative to the button's parent.
            button.localPosition = new Vector3(0f, -0.35f, 0f);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if(col.tag == "Player" || col.tag == "Box")
        {
            isPushedDown = false;
            button.localPosition = new Vector3(0f, -0.25f, 0f);
        }
    }

    private void Update()
    {
        ActOnPlateform(isPushedDown);       
    }

    private void ActOnPlateform(bool status)
    {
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
