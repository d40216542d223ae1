using UnityEngine;

/// <summary>
/// x counts seconds of travel, not distance, so min_x and max_x bound time.
/// </summary>
public class plateforme_mouvement : MonoBehaviour
{
    public int min_x;
    public int max_x;
    private int move;
    private double x;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        move = 1;
        x = 0;
    }

    // Update is called once per frame
    void Update()
    {

        // For example, max_x 2 and speed 3 move about 6 units before turning.
        if (x > max_x)
        {
            move = -1;
        }
        else if (x < min_x)
        {
            move = 1;
        }
        if (move == 1)
        {
            transform.Translate(Time.deltaTime * speed, 0, 0);
            x += Time.deltaTime;
        }
        else
        {
            transform.Translate(-Time.deltaTime * speed, 0, 0);
            x -= Time.deltaTime;
        }
    }
}
