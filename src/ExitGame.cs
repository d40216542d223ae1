using UnityEngine;
using UnityEngine.UI;

public class ExitGame : MonoBehaviour
{
    public Button button;
    // Start is called before the first frame update
    void Start()
    {
        // Uses the Button on this object when none is set in the inspector.
        if(button == null)
        {
            button = GetComponent<Button>();
        }

        button.onClick.AddListener(delegate {
            Exit();
        });
    }

    void Exit()
    {
        Application.Quit();
    }
}
