using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour
{
	[Header("Levels")]
	public List<Button> levels;

	public int progress;

	private void Start()
	{
		// levels[i] opens once level i has been won, so level 1 is always open.
		progress = PlayerPrefs.GetInt("Progress");

		for (int i = 0; i < levels.Count; i++)
		{
			levels[i].interactable = i <= progress;
		}
	}

	public void Select(string name)
	{
		// The choice is saved under "CurrentLevel" before the loading scene opens; SceneLoader
		// must sit on this GameObject.
		PlayerPrefs.SetString("CurrentLevel", name);
		PlayerPrefs.Save();
		GetComponent<SceneLoader>().LoadAsync("LoadScene", true);
	}
}
