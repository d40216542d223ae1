/*
 * Shows a time in seconds as two-digit minutes and seconds; for example, 125.7 gives 02 and 05.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Timer : MonoBehaviour
{
	public Text minutesDisplay;
	public Text secondsDisplay;

	public void DisplaysTime(float time)
	{
		// Minutes above 99 print with three digits.
		float minutes = Mathf.FloorToInt(time / 60);
		float seconds = Mathf.FloorToInt(time % 60);

		minutesDisplay.text = minutes.ToString("00");
		secondsDisplay.text = seconds.ToString("00");
	}
}
