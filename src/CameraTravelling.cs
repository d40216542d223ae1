/*
 * Runs the level-intro camera pan. BeginTravel shows the travel UI with the level name from
 * "CurrentLevel", hides the other UI, and sets isTravelling so that Update moves the camera. One
 * coroutine fades out the text after timeBeforeFadeOutText. The other, after
 * timeBeforeStoppingTravel, stops the pan, destroys the text holder and fades the other UI back
 * in. One second later it calls GameController.Begin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraTravelling : MonoBehaviour
{
    public static CameraTravelling instance;

    [Header("Constraints")]
    public bool isTravelling;

    [Header("Dependencies")]
    public UI_Fader travellingUI;
    public UI_Fader travellingFader;
    public UI_Fader textsHolder;
    public Text levelName;
    public UI_Fader otherUI;

    [Header("Parameters")]
    public float speed;
    public Vector3 direction;

    public float timeBeforeFadeOutText;
    public float timeBeforeStoppingTravel;

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (isTravelling) {
            // The step is scaled by deltaTime, so the pan covers speed units per second along
            // direction. Translate uses the camera's local axes by default.
            Vector3 constrainedDirection = direction * speed * Time.deltaTime;
            transform.Translate(constrainedDirection);
        }
    }

    public void BeginTravel()
    {
        travellingUI.Alpha = 1f;
        otherUI.Alpha = 0f;
        levelName.text = PlayerPrefs.GetString("CurrentLevel");
        
        isTravelling = true;
        travellingFader.Alpha = 1f;
        textsHolder.Alpha = 0f;

        travellingFader.FadeOut(0.15f);
        textsHolder.FadeIn(0.25f);

        StartCoroutine(FadeOutText());
        StartCoroutine(StoppingTravel());
    }

    IEnumerator FadeOutText()
    {
        yield return new WaitForSeconds(timeBeforeFadeOutText);
        textsHolder.FadeOut(0.5f);
    }

    IEnumerator StoppingTravel()
    {
        yield return new WaitForSeconds(timeBeforeStoppingTravel);
        isTravelling = false;
        Destroy(textsHolder.gameObject);

        otherUI.FadeIn(1f);

        yield return new WaitForSeconds(1f);
        GameController.instance.Begin();
    }
}
