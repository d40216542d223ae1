/*
 * Shows the level name saved under "CurrentLevel", waits two seconds, then has the SceneLoader on
 * the same GameObject load that scene asynchronously with activation allowed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Loader : MonoBehaviour
{
    public Text sceneToLoad;

    // Start is called before the first frame update
    void Start()
    {
        sceneToLoad.text = PlayerPrefs.GetString("CurrentLevel");

        StartCoroutine(loader());
    }

    IEnumerator loader()
    {
        yield return new WaitForSeconds(2f);
        GetComponent<SceneLoader>().LoadAsync(sceneToLoad.text, true);
    }
}
