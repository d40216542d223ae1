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
