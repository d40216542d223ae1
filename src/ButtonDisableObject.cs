/*
 * Works as a pressure plate. While a Player- or Box-tagged collider stays in the trigger, the
 * button mesh is lowered and isPushedDown is set. Update then shows objectToActOn from that flag
 * every frame, or hides it when disableOnPush is true.
 */
using UnityEngine;

public class ButtonDisableObject : MonoBehaviour
{
    public Transform button;
    public Transform objectToActOn;
    public bool disableOnPush;

    [Header("Audio")]
    public AudioClip pushDownSound;
    public AudioClip pushUpSound;
    public AudioSource audioSource;

    public bool isPushedDown = false;

    void OnTriggerStay(Collider col)
    {
        if(col.tag == "Player" || col.tag == "Box")
        {
            isPushedDown = true;
            button.localPosition = new Vector3(0f, -0.35f, 0f);
        }
    }

    void OnTriggerExit(Collider col)
    {
        // One tagged collider leaving clears the flag even if another is still on the plate; the
        // next OnTriggerStay of the one remaining sets it again.
        if (col.tag == "Player" || col.tag == "Box")
        {
            isPushedDown = false;
            button.localPosition = new Vector3(0f, -0.25f, 0f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        ActOnObject(isPushedDown);
    }

    void ActOnObject(bool status)
    {
        if(disableOnPush)
        {
            objectToActOn.gameObject.SetActive(!status);
        }
        else
        {
            objectToActOn.gameObject.SetActive(status);
        }
    }
}
