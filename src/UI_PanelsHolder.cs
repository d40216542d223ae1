/*
 * Manages the pop-up panels on its child objects, with at most one open at a time, tracked in
 * current. LoadOne closes any open panel, then slides the new one up from y = -500 by 500 and
 * fades it in. CloseCurrent and DisableEach slide panels down from 0 by 500, fade them out and
 * stop them blocking raycasts.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_PanelsHolder : MonoBehaviour
{
	public static UI_PanelsHolder instance;

	public List<Transform> panels;
	public List<UI_AnchorAnimator> animators;
	public List<UI_Fader> faders;

	public Transform current;

	private void Awake()
	{
		instance = this;
	}

	private void Start()
	{
		panels = new List<Transform>();
		animators = new List<UI_AnchorAnimator>();
		faders = new List<UI_Fader>();

		for (int i = 0; i < transform.childCount; i++)
		{
			// The three lists share indices: entry i comes from child i.
			panels.Add(transform.GetChild(i).transform);
			animators.Add(panels[i].GetComponent<UI_AnchorAnimator>());
			faders.Add(panels[i].GetComponent<UI_Fader>());
		}

		DisableEach();
	}

	public void DisableEach()
	{
		foreach (Transform t in panels)
		{
			t.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}

		foreach (UI_AnchorAnimator aa in animators)
		{
			aa.SetPos(new Vector2(0, 0));
			aa.MoveBy(3, new Vector2(0, -500));
		}

		foreach (UI_Fader f in faders)
		{
			// Alpha is zeroed before FadeOut so hidden panels vanish at once instead of fading.
			f.Alpha = 0;
			f.FadeOut(1.5f);
		}
	}

	public void CloseCurrent()
	{
		current.GetComponent<CanvasGroup>().blocksRaycasts = false;
		current.GetComponent<UI_AnchorAnimator>().SetPos(new Vector2(0, 0));
		current.GetComponent<UI_AnchorAnimator>().MoveBy(3, new Vector2(0, -500));
		current.GetComponent<UI_Fader>().FadeOut(1.5f);
		// Clearing current lets LoadOne skip closing when nothing is open. CloseCurrent itself
		// needs current to be set.
		current = null;
	}

	public void LoadOne(GameObject panel)
	{
		if (current != null)
		{
			CloseCurrent();
		}

		current = panel.transform;
		current.GetComponent<CanvasGroup>().blocksRaycasts = true;
		current.GetComponent<UI_AnchorAnimator>().SetPos(new Vector2(0, -500));
		current.GetComponent<UI_AnchorAnimator>().MoveBy(3, new Vector2(0, 500));
		current.GetComponent<UI_Fader>().FadeIn(1.5f);
	}
}
