/*
 * Keeps the menus found on its child objects and shows one at a time. LoadMenu enables the chosen
 * manager, sets its alpha to 1 and lets it take raycasts. Every other manager is disabled and
 * stops blocking raycasts.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_MenusSwitcher : MonoBehaviour
{
	public static UI_MenusSwitcher instance;

	public List<UI_MenuManager> managers;

	private void Awake()
	{
		// Set in Awake so other scripts can reach it from their own Start.
		instance = this;
	}

	private void Start()
	{
		managers = new List<UI_MenuManager>();

		for (int i = 0; i < transform.childCount; i++)
		{
			managers.Add(transform.GetChild(i).GetComponent<UI_MenuManager>());
		}

		DisableEach();
	}

	public void DisableEach()
	{
		foreach (UI_MenuManager manager in managers)
		{
			manager.Disable();
			manager.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
	}

	public void LoadFirstOne()
	{
		// Uses the first child's menu, so an empty list throws here.
		LoadMenu(managers[0]);
	}

	public void LoadMenu(UI_MenuManager menu)
	{
		foreach (UI_MenuManager manager in managers)
		{
			if(manager != menu)
			{
				manager.Disable();
				manager.GetComponent<CanvasGroup>().blocksRaycasts = false;
			} else
			{
				manager.GetComponent<UI_Fader>().Alpha = 1;
				manager.Enable();
				manager.GetComponent<CanvasGroup>().blocksRaycasts = true;
			}
		}
	}
}
