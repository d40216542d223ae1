/*
 * Moves an object back and forth along one axis chosen by type, from its start position out to
 * max_y units away. It pauses wait_time seconds at each end. The sign of speed carries the
 * direction: positive heads outward and negative heads back, and each turn flips it after the
 * pause. isFrozen halts all motion, and Start clears it. All four methods share the wait timer and
 * the starting coordinates.
 */
using UnityEngine;

public class move_wait : MonoBehaviour
{

    public enum move_type {MOVE_UP, MOVE_DOWN, MOVE_LEFT, MOVE_RIGHT}; 
    public move_type type;
    public float max_y;
    public float wait_time;
    public float speed;
    private float start_x;
    private float start_y;
    private float wait;

    public bool isFrozen = false;


    // Start is called before the first frame update
    void Start()
    {
        start_y = transform.position.y;
        start_x = transform.position.x;
        wait = 0;

        // Any isFrozen value set in the inspector is discarded when play starts.
        isFrozen = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(isFrozen)
        {
            return;
        }

        if (type == move_type.MOVE_UP)
        {
            check_move_up();
        }
        else if (type == move_type.MOVE_DOWN)
        {
            check_move_down();
        }
        else if (type == move_type.MOVE_LEFT)
        {
            check_move_left();
        }
        else if (type == move_type.MOVE_RIGHT)
        {
            check_move_right();
        }
    }

    void  check_move_up()
    {
        // Past the outer limit while heading out, wait accumulates frame time until it exceeds
        // wait_time. Then speed flips sign and the timer resets, and the object does not move
        // during the pause. For example, with start_y 0, max_y 4 and speed 2, it rises until y
        // passes 4, holds, then descends until y drops below 0 and holds again.
        if (transform.position.y > start_y + max_y && speed > 0)
        {
            if (wait > wait_time)
            {
                speed = speed * -1;
                wait = 0;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else if (transform.position.y < start_y && speed < 0)
        {
            if (wait > wait_time)
            {
                speed = speed * -1;
                wait = 0;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else
        {
            // Translate defaults to local space, so a rotated object moves along its own up axis
            // while the limits are checked in world y.
            transform.Translate(0, Time.deltaTime * speed, 0);
        }
    }

    void  check_move_down()
    {
        // In this mode positive speed heads downward, so the outer limit is start_y - max_y.
        if (transform.position.y < start_y - max_y && speed > 0)
        {
            if (wait > wait_time)
            {
                speed = speed * -1;
                wait = 0;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else if (transform.position.y > start_y && speed < 0)
        {
            if (wait > wait_time)
            {
                speed = speed * -1;
                wait = 0;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else
        {
            // The step is negated so that positive speed lowers the object.
            transform.Translate(0, -Time.deltaTime * speed, 0);
        }
    }

    void  check_move_left()
    {
        // max_y also serves as the horizontal distance in the left and right modes.
        if (transform.position.x < start_x - max_y && speed > 0)
        {
            if (wait > wait_time)
            {
                speed = speed * -1;
                wait = 0;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else if (transform.position.x > start_x && speed < 0)
        {
            if (wait > wait_time)
            {
                speed = speed * -1;
                wait = 0;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else
        {
            // Negating the step makes positive speed move the object toward smaller x.
            transform.Translate(-Time.deltaTime * speed, 0, 0);
        }
    } 

    void  check_move_right()
    {
        // Positive speed heads toward start_x + max_y, and negative speed heads back until x drops
        // below start_x.
        if (transform.position.x > start_x + max_y && speed > 0)
        {
            if (wait > wait_time)
            {
                speed = speed * -1;
                wait = 0;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else if (transform.position.x < start_x && speed < 0)
        {
            if (wait > wait_time)
            {
                speed = speed * -1;
                wait = 0;
            }
            else
            {
                wait += Time.deltaTime;
            }
        }
        else
        {
            transform.Translate(Time.deltaTime * speed, 0, 0);
        }
    }    
}
