/*
 * Sets up the level-result scene from values in PlayerPrefs. It shows the saved score, unlocks the
 * next level after a win, and picks the game-over or level-complete image. A rate dialog covers
 * the result UI until the player answers Yes once, which stores "rate" = 1 so later visits skip
 * it. Each button handler plays the click sound, shows the loading object and loads a scene by
 * name.
 */
using UnityEngine;

public class LevelCompleteScript : MonoBehaviour
{
	public AudioClip clickSound;

	public GameObject homeButton;
	public GameObject RefreshButton;
	public GameObject NextButton;
	public GameObject RateDialog;
	public GameObject RateDialogYesButton;
	public GameObject RateDialogNoButton;
	public TextMesh score;
	public GameObject loading;
	public GameObject gameoverImage;
	public GameObject gamecompleteImage;
	public GameObject GameObjects;

	void Start ()
	{
		homeButton.GetComponent<Buttons> ().TouchDown_Click_Event += homeButton_OnClickListener;

		RefreshButton.GetComponent<Buttons> ().TouchDown_Click_Event += RefreshButton_OnClickListener;

		NextButton.GetComponent<Buttons> ().TouchDown_Click_Event += NextButton_OnClickListener;

		RateDialogYesButton.GetComponent<Buttons> ().TouchDown_Click_Event += RateDialogYesButton_YesButton_OnClickListener;

		RateDialogNoButton.GetComponent<Buttons> ().TouchDown_Click_Event += RateDialogNoButton_NoButton_OnClickListener;


		// GetInt returns 0 for a key that was never saved, so the score then shows "0".
		score.text = PlayerPrefs.GetInt ("ScoreValue").ToString ();


		// Only a win of the highest unlocked level unlocks the next one, so replaying an old
		// level or losing unlocks nothing; the <= 10 check lets the value reach at most 11.
		if (PlayerPrefs.GetInt ("unlocking_no_pref") == PlayerPrefs.GetInt ("Level") && PlayerPrefs.GetInt ("unlocking_no_pref") <= 10 && !PlayerPrefs.GetString ("LevelEnd").Equals ("GameOver")) {

			// Example: with unlocking 3, Level 3 and a win, 4 is saved; with Level 2 nothing
			// changes.
			PlayerPrefs.SetInt ("unlocking_no_pref", PlayerPrefs.GetInt ("unlocking_no_pref") + 1);

		}
		


		// Only Yes sets "rate"; No hides the dialog for this visit alone, so it returns on the
		// next result screen.
		if (PlayerPrefs.GetInt ("rate") == 1) {

			RateDialog.SetActive (false);
			GameObjects.SetActive (true);
	
		} else {
			
			RateDialog.SetActive (true); 
			GameObjects.SetActive (false); 
	
		}

		// Any LevelEnd other than "GameOver", including an unset empty string, counts as a win
		// here and shows Next.
		if (PlayerPrefs.GetString ("LevelEnd").Equals ("GameOver")) {
			
			gameoverImage.SetActive (true);

			NextButton.SetActive (false);

		} else {

			gamecompleteImage.SetActive (true);

			NextButton.SetActive (true);

		}

	}

	void Update ()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			
	

		}

	}

	public void homeButton_OnClickListener (GameObject sender)
	{
		gameObject.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		loading.SetActive (true);
		Application.LoadLevel ("MainMenu");
	}


	public void RefreshButton_OnClickListener (GameObject sender)
	{
		gameObject.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		loading.SetActive (true);
		Application.LoadLevel ("GamePlay");

	}

	public void NextButton_OnClickListener (GameObject sender)
	{
		gameObject.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		loading.SetActive (true);
		// Next goes back to level selection rather than straight to the following level, and the
		// player picks the newly unlocked button there.
		AdNetwork.Chartboost_Interstitial_Show ();
		Application.LoadLevel ("Selection");
	}

	public void RateDialogYesButton_YesButton_OnClickListener (GameObject sender)
	{
		gameObject.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		Application.OpenURL (AdNetwork.rateUsLink());
		PlayerPrefs.SetInt ("rate", 1);
		// Save writes the flag to storage at once rather than leaving it until the app exits.
		PlayerPrefs.Save ();
		RateDialog.SetActive (false);
		GameObjects.SetActive (true);
	}

	public void RateDialogNoButton_NoButton_OnClickListener (GameObject sender)
	{
		gameObject.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		RateDialog.SetActive (false);
		GameObjects.SetActive (true);
	}

	public void PopUpButton ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.nortemex.farm.horseracing.hill");
	}
}
