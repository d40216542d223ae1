/*
 * Spins an object about z by speed degrees per frame, regardless of frame time. In LIMIT_MOVE the
 * direction reverses once eulerAngles.z exceeds max_rotation or drops below min_rotation.
 */
using UnityEngine;

public class rotation_platforme : MonoBehaviour
{
    public enum PlateformeType {FREE_MOVE, LIMIT_MOVE}; 
    public PlateformeType type;

    public float max_rotation;
    public float min_rotation;
    public float speed;
    private int move;

    // Start is called before the first frame update
    void Start()
    {
        move = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if(type == PlateformeType.FREE_MOVE)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + move*speed);
        }
        else
        {
            // eulerAngles.z reads back in the range 0 to 360, so both limits are compared against
            // values in that range.
            if(transform.eulerAngles.z > max_rotation)
            {
                move = -1;
            }
            else if(transform.eulerAngles.z < min_rotation)
            {
                move = 1;
            }
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + move*speed);
        }
    }
}
