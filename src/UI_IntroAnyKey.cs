/*
 * Runs the intro screen: it fades in, waits timeBeforePressing seconds before accepting input,
 * then on the first key fades out, plays a sound and opens the first menu after
 * timeBeforeEnablingMenu seconds. Start hides all menus and panels first unless disable is set,
 * and Begin runs there only with autoStart.
 */
using System.Collections;
using UnityEngine;

public class UI_IntroAnyKey : MonoBehaviour
{
	[Header("CUSTOM")]
	public bool disable;
	public bool autoStart;
	public float timeBeforePressing;
	public float timeBeforeEnablingMenu;

	[Header("SYSTEM")]
	public bool canPressAnyKey;
	public bool hasPressedAnyKey;

	private void Start()
	{
		if (disable)
			return;

		UI_MenusSwitcher.instance.DisableEach();
		UI_PanelsHolder.instance.DisableEach();

		if (autoStart)
			Begin();
	}

	public void Begin()
	{
		GetComponent<UI_Fader>().Alpha = 0;
		GetComponent<UI_Fader>().FadeIn(1);
		StartCoroutine(canPressAnyKeyDelay());
	}

	private void Update()
	{
		if(Input.anyKeyDown && canPressAnyKey && !hasPressedAnyKey)
		{
			// Set at once so later key presses can't restart the fade-out, the sound or the menu
			// delay.
			hasPressedAnyKey = true;
			GetComponent<UI_Fader>().FadeOut(1);
			AudioInterface.instance.PlayOneShot(AudioInterface.Names.build);
			StartCoroutine(canEnableMenuDelay());
		}
	}

	private IEnumerator canPressAnyKeyDelay()
	{
		yield return new WaitForSeconds(timeBeforePressing);
		canPressAnyKey = true;
	}

	private IEnumerator canEnableMenuDelay()
	{
		yield return new WaitForSeconds(timeBeforeEnablingMenu);
		UI_MenusSwitcher.instance.LoadFirstOne();
	}
}
