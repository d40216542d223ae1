/*
 * Animates one menu: a title and a column of buttons that slide and fade in or out together. Awake
 * gathers each button child's animator and fader by index and hides them, so Enable and Disable
 * can stagger the buttons' moves through AnimationAndFading coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_MenuManager : MonoBehaviour
{
	public Transform titleHolder;
	public Transform buttonsHolder;

	public UI_AnchorAnimator titleAnimator;
	public UI_Fader titleFader;

	public List<UI_AnchorAnimator> animators;
	public List<UI_Fader> faders;

	private void Awake()
	{
		titleAnimator = titleHolder.GetComponent<UI_AnchorAnimator>();
		titleFader = titleHolder.GetComponent<UI_Fader>();
		animators = new List<UI_AnchorAnimator>();
		faders = new List<UI_Fader>();

		titleHolder.GetComponent<CanvasGroup>().alpha = 0;

		for (int i = 0; i < buttonsHolder.childCount; i++)
		{
			animators.Add(buttonsHolder.GetChild(i).GetComponent<UI_AnchorAnimator>());
			faders.Add(buttonsHolder.GetChild(i).GetComponent<UI_Fader>());
			buttonsHolder.GetChild(i).GetComponent<CanvasGroup>().alpha = 0;
		}
	}

	public void Enable()
	{
		// Stops delayed moves left over from an earlier Enable or Disable so they can't fire after
		// this call's moves.
		StopAllCoroutines();

		// The title is placed at y = -100 and then moved by 400, ending near y = 300.
		titleAnimator.SetPos(new Vector2(0, -100));
		titleAnimator.MoveBy(3, new Vector2(0, 400));
		titleFader.Alpha = 0;
		titleFader.FadeIn(1.5f);

		float frame = 0;

		for (int i = 0; i < buttonsHolder.childCount; i++)
		{
			animators[i].isPerformingMovement = false;
			// Each button is placed at x = -200 with its own y, then a delayed move of (200, 0)
			// brings it back to x = 0.
			animators[i].SetPos(new Vector2(-200, animators[i].rect.anchoredPosition.y));
			StartCoroutine(AnimationAndFading(frame, new Vector2(200, 0), animators[i]));
			faders[i].FadeIn(1.5f);
			// Delays run 0, 0.25, 0.5 and so on, so with four buttons the last move starts 0.75 s
			// after the first. All fades start at once.
			frame += 0.25f;
		}
	}

	public void Disable()
	{
		StopAllCoroutines();

		// There is no SetPos here, so the title and buttons move from wherever they currently are.
		titleAnimator.MoveBy(3, new Vector2(0, -500));
		titleFader.FadeOut(1.5f);

		float frame = 0;

		for (int i = 0; i < buttonsHolder.childCount; i++)
		{
			animators[i].isPerformingMovement = false;
			StartCoroutine(AnimationAndFading(frame, new Vector2(-200, 0), animators[i]));
			faders[i].FadeOut(1.5f);
			frame += 0.25f;
		}
	}

	private IEnumerator AnimationAndFading(float delay, Vector2 pos, UI_AnchorAnimator AA)
	{
		yield return new WaitForSeconds(delay);
		AA.MoveBy(5, pos);
	}
}
