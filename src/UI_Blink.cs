/*
 * Makes a UI_Fader element blink. A coroutine fades in, waits 1 + inTime seconds, fades out, waits
 * 0.5 + outTime seconds, and then starts the cycle again while isActive stays true. MakeDisabled
 * ends the loop by clearing isActive and stopping all coroutines on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UI_Fader))]
public class UI_Blink : MonoBehaviour
{
    private UI_Fader fader;

    public bool autoStart;
    public bool isActive;

    public float fadeSpeed;
    public float inTime;
    public float outTime;

    private void Start()
    {
        fader = GetComponent<UI_Fader>();

        if(autoStart)
        {
            MakeEnabled();
        }
    }

    public void MakeEnabled()
    {
        isActive = true;
        Generate();
    }

    public void MakeDisabled()
    {
        isActive = false;
        StopAllCoroutines();
    }

    private void Generate()
    {
        if (isActive)
        {
            StartCoroutine(Fade());
        }
        else
        {
            StopCoroutine(Fade());
        }
    }

    private IEnumerator Fade()
    {
        fader.Alpha = 0;        
        // fadeSpeed is passed to both the fade-in and the fade-out.
        fader.FadeIn(fadeSpeed);

        yield return new WaitForSeconds(1f + inTime);
        fader.FadeOut(fadeSpeed);

        yield return new WaitForSeconds(0.5f + outTime);
        // Generate restarts the cycle only while isActive is still true.
        Generate();
    }
}
