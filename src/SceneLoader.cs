using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public bool canLoad;
    public AsyncOperation async;

    public void Load(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void LoadAsync(string name, bool autoLoad)
    {
        StartCoroutine(asyncLoader(name, autoLoad));
    }

    IEnumerator asyncLoader(string name, bool autoLoad) 
    {
        async = SceneManager.LoadSceneAsync(name);
        async.allowSceneActivation = autoLoad;

        while (!async.isDone)
        {
            // Progress stops at 0.9 while activation is held back, and canLoad marks that point.
            // With autoLoad false, the scene activates once async.allowSceneActivation is set.
            if(async.progress == 0.9f)
            {
                canLoad = true;
            }

            yield return null;
        }
    }
}
