/*
 * Fades a CanvasGroup's alpha toward 1 or 0 at fadeSpeed per second. FadeIn and FadeOut only set
 * flags, and Update moves the alpha each frame while a flag is set; with fadeAtStart the group
 * starts hidden and fades in.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class UI_Fader : MonoBehaviour
{
	public CanvasGroup cg;
	public bool isFadingIn;
	public bool isFadingOut;

	public float fadeSpeed;
	public bool fadeAtStart;

	private void Awake()
	{
		cg = GetComponent<CanvasGroup>();
	}

	private void Start()
	{
		cg = GetComponent<CanvasGroup>();

		if(fadeAtStart)
		{
			cg.alpha = 0;
			FadeIn(1);
		}
	}

	public float Alpha
	{
		get
		{
			return cg.alpha;
		}
		set
		{
			cg.alpha = value;
		}
	}

	public void FadeIn(float speed)
	{
		// A repeat call while already fading in is ignored and keeps the old speed. Starting a
		// fade in clears any fade out, so the two never run together.
		if (isFadingIn)
			return;

		fadeSpeed = speed;
		isFadingOut = false;
		isFadingIn = true;
	}

	public void FadeOut(float speed)
	{
		if (isFadingOut)
			return;

		fadeSpeed = speed;
		isFadingIn = false;
		isFadingOut = true;
	}

	private void Update()
	{
		if(isFadingIn)
		{
			// At speed 1 a full fade from 0 takes about one second. The flag is cleared on the
			// frame after alpha equals 1.
			if(cg.alpha != 1)
			{
				cg.alpha += fadeSpeed * Time.deltaTime;
			} else
			{
				isFadingIn = false;
			}
		}

		if (isFadingOut)
		{
			if (cg.alpha != 0)
			{
				cg.alpha -= fadeSpeed * Time.deltaTime;
			}
			else
			{
				isFadingOut = false;
			}
		}
	}
}
