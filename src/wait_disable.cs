/*
 * A held button that shows or hides a target. While a Player- or Box-tagged collider stays in the
 * trigger, the button is lowered and isPushedDown is true. On exit the button rises and a delay of
 * wait seconds starts. Each frame the target's active state follows isPushedDown, inverted when
 * disableOnPush is set, except while the delay counts down.
 */
using UnityEngine;

public class wait_disable : MonoBehaviour
{
    //Dependencies
    public Transform button;
    public Transform objectToActOn;
    public bool disableOnPush = false;

    //Sound
    [Header("Audio")]
    public AudioClip pushDownSound;
    public AudioClip pushUpSound;
    public AudioSource audioSource;

    //Status
    public bool isPushedDown = false;

    public float wait;
    private float current_wait;

    private void OnTriggerStay(Collider col)
    {
        if(col.tag == "Player" || col.tag == "Box")
        {
            isPushedDown = true;
            button.localPosition = new Vector3(0f, -0.35f, 0f);
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if(col.tag == "Player" || col.tag == "Box")
        {
            isPushedDown = false;
            button.localPosition = new Vector3(0f, -0.25f, 0f);
            current_wait = wait;
        }
    }

    private void Update()
    {
        ActOnObject(isPushedDown);       
    }

    private void ActOnObject(bool status)
    {
        if(current_wait > 0)
        {
            // During the delay the target keeps its current state. For example, with wait 2 the
            // target stays as it was for two seconds after release, even if the button is pressed
            // again.
            current_wait -= Time.deltaTime;
    }
        else if(disableOnPush)
        {
            objectToActOn.gameObject.SetActive(!status);
        }
        else
        {
            objectToActOn.gameObject.SetActive(status);  
        }
    }
}
