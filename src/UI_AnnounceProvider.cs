using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one announcement at a time from three panel prefabs, reached through the static instance
/// set in Start. Each call first destroys any panel still shown and stops its pending coroutine. It
/// then instantiates the chosen prefab under this transform, fills it, fades it in and slides it up
/// from below. A coroutine then waits three seconds, fades the panel out, slides it away and
/// destroys it one second later. current and process are shared by all calls and by both
/// coroutines.
/// </summary>
public class UI_AnnounceProvider : MonoBehaviour
{
    public static UI_AnnounceProvider instance;

    //Displayer
    public UI_AnnounceDisplayer small;
    public UI_AnnounceDisplayer medium;
    public UI_AnnounceDisplayer large;
    public UI_AnnounceDisplayer current;
    private Coroutine process;

    public enum SpritesNames
    {
        load,
        error,
        success
    }

    private void Start()
    {
        instance = this;
    }

    public void Small(string content, SpritesNames sprite)
    {
        // Clearing the old panel first stops its coroutine from later fading or destroying the new
        // panel through current.
        if (current != null)
        {
            StopCoroutine(process);
            Destroy(current.gameObject);
        }
        current = Instantiate(small, transform);
        current.SetContent(content);
        // The enum's numeric value is used as the sprite index, so load, error and success map to
        // entries 0, 1 and 2.
        current.SetSprite((int)sprite);

        //Animation
        current.GetComponent<UI_Fader>().Alpha = 0;
        // Alpha is zeroed before FadeIn so the panel starts invisible.
        current.GetComponent<UI_Fader>().FadeIn(1.5f);

        //Mouvement
        current.GetComponent<UI_AnchorAnimator>().SetPos(new Vector2(0f, -200f));
        // MoveBy offsets from the position just set, so the panel travels from y -200 to y 0.
        current.GetComponent<UI_AnchorAnimator>().MoveBy(5f, new Vector2(0f, 200f));

        process = StartCoroutine(Delay(3f));
    }

    public void Medium(string content)
    {
        if (current != null)
        {
            StopCoroutine(process);
            Destroy(current.gameObject);
        }
        current = Instantiate(medium, transform);
        current.SetContent(content);
        
        //Animation
        current.GetComponent<UI_Fader>().Alpha = 0;
        current.GetComponent<UI_Fader>().FadeIn(1f);

        //Mouvement
        current.GetComponent<UI_AnchorAnimator>().SetPos(new Vector2(0f, -500f));
        // The Vector3 converts implicitly to a Vector2, dropping z.
        current.GetComponent<UI_AnchorAnimator>().MoveBy(5f, new Vector3(0f, 500f));

        // After the wait the panel is reset to y 0 and moved by +500, so it leaves upward.
        process = StartCoroutine(CustomDelay(3f, new Vector2(0f, 0f), new Vector2(0f, 500f)));
    }

    public void Large(string title, string content)
    {
        if (current != null)
        {
            Destroy(current.gameObject);
            StopCoroutine(process);
        }
        current = Instantiate(large, transform);
        current.SetTitle(title);
        current.SetContent(content);

        //Animation
        current.GetComponent<UI_Fader>().Alpha = 0;
        current.GetComponent<UI_Fader>().FadeIn(1f);

        //Mouvement
        current.GetComponent<UI_AnchorAnimator>().SetPos(new Vector2(0f, -500f));
        current.GetComponent<UI_AnchorAnimator>().MoveBy(5f, new Vector3(0f, 500f));

        process = StartCoroutine(CustomDelay(3f, new Vector2(0f, 0f), new Vector2(0f, 500f)));
    }

    private IEnumerator CustomDelay(float lifeTime, Vector2 iniPos, Vector2 outPos)
    {
        yield return new WaitForSeconds(lifeTime);

        //Animation
        current.GetComponent<UI_Fader>().FadeOut(1f);

        //Mouvement
        current.GetComponent<UI_AnchorAnimator>().SetPos(iniPos);
        // outPos is an offset from iniPos, not an absolute target.
        current.GetComponent<UI_AnchorAnimator>().MoveBy(5f, outPos);

        yield return new WaitForSeconds(1f);

        Destroy(current.gameObject);
    }

    private IEnumerator Delay(float lifeTime)
    {
        yield return new WaitForSeconds(lifeTime);

        //Animation
        current.GetComponent<UI_Fader>().FadeOut(1.5f);

        //Mouvement
        current.GetComponent<UI_AnchorAnimator>().SetPos(new Vector2(0f, 0f));
        // Small panels leave downward: reset to y 0, then moved by -200.
        current.GetComponent<UI_AnchorAnimator>().MoveBy(5f, new Vector2(0f, -200f));

        yield return new WaitForSeconds(1f);

        Destroy(current.gameObject);
    }
}
