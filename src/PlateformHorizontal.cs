using UnityEngine;

/// <summary>
/// Moves an object back and forth along x within maxOut of its starting x. It halts while
/// shouldMove is false or isFrozen is true, which buttons and switches set. toLeft is tested before
/// toRight, so if both are set it heads left, and if neither is set it stays still. At a limit the
/// position snaps onto it and the two flags swap.
/// </summary>
public class PlateformHorizontal : MonoBehaviour
{
    //Status
    public bool isFrozen = false;    
    public bool shouldMove = true;

    public bool toRight;
    public bool toLeft = true;

    public float moveSpeed;
    public float maxOut;

    private float initialX;

    private void Start()
    {
        initialX = transform.position.x;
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

        // targetX is the current x plus one frame's step, and both the left and right limit tests
        // compare against it.
        float targetX = transform.position.x + moveSpeed * Time.deltaTime * 1f;

        if(toLeft)
        {
            if(targetX > (initialX - maxOut))
            {
                transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
            }
            else
            {
                // For example, with initialX 0 and maxOut 3, the platform moves left until targetX
                // is at most -3, is then placed at x -3, and turns right.
                transform.position = new Vector3(initialX - maxOut, transform.position.y, transform.position.z);
                toLeft = false;
                toRight = true;
            }
        }
        else if(toRight)
        {
            if(targetX < (initialX + maxOut))
            {
                transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
            }
            else
            {
                transform.position = new Vector3(initialX + maxOut, transform.position.y, transform.position.z);
                toLeft = true;
                toRight = false;
            }
        }
    }
}
