using UnityEngine;

/// <summary>
/// Slides a UI element's anchored position toward initialPos + destination, so destination is an
/// offset from where the move started. MoveBy records the start and the offset and sets
/// isPerformingMovement. Update then eases toward the target using unscaled time until the
/// position's length is within 0.01 of the target's length. The eased step runs only when useLerp
/// is false.
/// </summary>
public class UI_AnchorAnimator : MonoBehaviour
{
    //Selecting mode
    public bool useLerp;

    //Status
    public RectTransform rect;
    public bool isPerformingMovement;

    //Setting
    public Vector2 initialPos;
    public Vector2 destination;
    public float travelTime;
    public bool travelAtStart;

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    private void Start()
    {
        if(travelAtStart)
        {
            MoveBy(2f, destination);
        }
    }

    public void MoveBy(float _travelTime, Vector2 _destination)
    {
        travelTime = _travelTime;
        destination = _destination;        
        initialPos = rect.anchoredPosition;

        isPerformingMovement = true;
    }

    private void Update()
    {
        if (isPerformingMovement)
        {
            if (!useLerp)
            {
                // Each frame covers the fraction unscaledDeltaTime * travelTime of the remaining
                // gap, so travelTime acts as a rate. At 60 fps with travelTime 5, about 8% of the
                // gap closes per frame. Unscaled time keeps it moving when timeScale is 0.
                rect.anchoredPosition = Vector2.LerpUnclamped(rect.anchoredPosition, initialPos + destination, Time.unscaledDeltaTime * travelTime);
            }
            else
            {
                
            }
           
            // Only lengths are compared, so any position at the target's distance from the origin
            // ends the move.
            if((rect.anchoredPosition.magnitude > (initialPos + destination).magnitude - 0.01f))
            {
                if((rect.anchoredPosition.magnitude < (initialPos + destination).magnitude + 0.01f))
                {                    
                    isPerformingMovement = false;
                }
            }
        }
    }

    public void SetPos(Vector2 pos)
    {
        // The RectTransform is fetched here whenever rect is still null.
        if(rect == null)
        {
            rect = GetComponent<RectTransform>();
        }

        rect.anchoredPosition = pos;
    }
}
