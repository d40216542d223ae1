using UnityEngine;

/// <summary>
/// Moves only while canMove is true and isFroze is false.
/// </summary>
public class MovingPlateform : MonoBehaviour
{
    public PlateformType type;

    //States
    public bool isFroze;

    //Stats
    [Header("Stats")]
    public float plateformSpeed;
    Vector3 initialPos;
    public Vector3 direction;
    public Vector3 leftLimit;
    public Vector3 rightLimit;

    //Mouvements
    public bool movingToLeft;

    [Header("Constraints")]
    public bool canMove = true;

    public enum PlateformType
    {
        horizontalTranslation,
        verticalTranslation,
        freeTranslation
    }

    private void Start()
    {
        initialPos = transform.position;
    }

    private void Update() 
    {
        if(!canMove)
        {
            return;
        }

        if (isFroze)
        {
            return;
        }

        // For example, direction (1,0,0) with plateformSpeed 3 gives 3 units per second.
        Vector3 finalDirection = direction * plateformSpeed;        

        // type picks the one translation: the x part for horizontal, the y part for vertical, the
        // full vector for free.
        if (type == PlateformType.horizontalTranslation)
        {
            transform.Translate(new Vector3(finalDirection.x, 0, 0) * Time.deltaTime);
        }
        else if (type == PlateformType.verticalTranslation)
        {
            transform.Translate(new Vector3(0, finalDirection.y, 0) * Time.deltaTime);
        }
        else
        {
            transform.Translate(finalDirection * Time.deltaTime);
        }
    }
}
