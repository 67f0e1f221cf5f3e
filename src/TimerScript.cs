using UnityEngine;
using System.Collections;

/// <summary>
/// Mission clock on the Time object. It counts down only while Time is active, so pause (which
/// deactivates Time) stops it and resume carries on from what is left; at zero the mission ends as
/// "GameOver".
/// </summary>
public class TimerScript : MonoBehaviour
{
	public TextMesh timeText;

	public int seconds = 120;

	void OnEnable ()
	{
		StartCoroutine (CountDown ());
	}

	IEnumerator CountDown ()
	{
		timeText.text = seconds.ToString ();
		while (seconds > 0) {
			yield return new WaitForSeconds (1.0f);
			seconds--;
			timeText.text = seconds.ToString ();
		}
		PlayerPrefs.SetString ("LevelEnd", "GameOver");
		PlayerPrefs.Save ();
		Application.LoadLevel ("MissionComplete");
	}
}
