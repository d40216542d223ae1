using UnityEngine;

public class PlateformVertical : MonoBehaviour
{
    //Status
    public bool isFrozen = false;    
    public bool shouldMove = true;

    public bool toDown;
    public bool toUp = true;

    public float moveSpeed;
    public float maxOut;

    private float initialY;

    private void Start()
    {
        initialY = transform.position.y;
    }

    private void Update()
    {
        if(!shouldMove)
        {
            return;
        }

        if(isFrozen)
        {
            return;
        }

        // targetY is the current y plus one frame's step, and both limit tests compare against it.
        float targetY = transform.position.y + moveSpeed * Time.deltaTime * 1f;

        if(toUp)
        {
            if(targetY < (initialY + maxOut))
            {
                transform.Translate(Vector3.up * moveSpeed * Time.deltaTime);
            }
            else
            {
                // Reaching a limit snaps y onto it and swaps the flags. For example, initialY 2
                // with maxOut 1 bounces between y 3 and y 1.
                transform.position = new Vector3(transform.position.x, initialY + maxOut, transform.position.z);
                toUp = false;
                toDown = true;
            }
        }
        else if(toDown)
        {
            if(targetY > (initialY - maxOut))
            {
                transform.Translate(Vector3.down * moveSpeed * Time.deltaTime);
            }
            else
            {
                transform.position = new Vector3(transform.position.x, initialY - maxOut, transform.position.z);
                toUp = true;
                toDown = false;
            }
        }
    }
}
