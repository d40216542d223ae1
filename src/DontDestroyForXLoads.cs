using UnityEngine;

public class DontDestroyForXLoads : MonoBehaviour
{
    public int target, count;

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void OnLevelWasLoaded()
    {
        count += 1;

        // Destroyed only when the load count equals target exactly. A count already past target
        // never matches.
        if(count == target)
        {
            Destroy(gameObject);
        }
    }
}
