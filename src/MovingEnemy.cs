/*
 * Moves back and forth along direction at speed. InvokeRepeating flips toLeft every delayer
 * seconds, and Update translates by plus or minus direction to match.
 */
using UnityEngine;

public class MovingEnemy : MonoBehaviour
{
    public Vector3 direction;
    public float speed;
    public float delayer;
    public bool toLeft;

    void Start()
    {
        // The first flip runs at time zero, so the first leg goes opposite to the toLeft value set
        // in the Inspector.
        InvokeRepeating("Switch", 0f, delayer);
    }

    void Switch()
    {
        if (toLeft)
        {
            toLeft = false;
        }
        else
        {
            toLeft = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (toLeft)
        {
            transform.Translate(-direction * speed * Time.deltaTime);
        }
        else
        {
            transform.Translate(direction * speed * Time.deltaTime);
        }
    }
}
