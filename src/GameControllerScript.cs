/*
 * Drives the gameplay scene's UI state. Awake picks the car body texture from the saved
 * "SelectedCArs" preference. Start hides the timer and pause button and subscribes a handler to
 * each button's Buttons TouchDown_Click_Event. Play begins only when the objective dialog's OK
 * handler enables PlayerScript and shows the controls, map, target and score. Pause and resume
 * switch the same set of objects in opposite directions, so an object added to one handler needs
 * the matching change in the other.
 */
using UnityEngine;

public class GameControllerScript : MonoBehaviour
{
	public AudioClip clickSound;

	public GameObject Objective_Dialog_okBtn;
	public GameObject ObjectiveDialogue;
	public TextMesh ObjectiveText;
	public GameObject PAuseBtn;
#region PauseDialog
	public GameObject RestartBtn;
	public GameObject ResumeBtn;
	public GameObject HomeBtn;
	public GameObject PauseDialog;
#endregion
	public GameObject MapImage;

	//players & his components
	public GameObject Time;
	public GameObject Player;
	public GameObject JoyStick_obj;
	public GameObject Map;
	public GameObject Target;
	public GameObject Score_;

#region cars
	public GameObject Fox_Body;
	public Texture[] texts;
#endregion

	public GameObject MapCam;

	void Awake ()
	{

		// Only these two values change the texture; any other value, including an unset one,
		// leaves the material's texture as it is, and texts needs at least two entries for these
		// indices.
		switch (PlayerPrefs.GetString ("SelectedCArs")) {

		case "FOX_red":
			Fox_Body.GetComponent<Renderer> ().material.mainTexture = texts [0];
			break;

		case "FOX_yellow":
			Fox_Body.GetComponent<Renderer> ().material.mainTexture = texts [1];
			break;
		}

	}

	void Start ()
	{

		Time.SetActive (false);
		PAuseBtn.SetActive (false);

		// Each handler receives the pressed GameObject as sender but does not use it.
		PAuseBtn.GetComponent<Buttons>().TouchDown_Click_Event+=PauseBtnOnClickListener;
		RestartBtn.GetComponent<Buttons>().TouchDown_Click_Event+=RestartBtnOnClickListener;
		ResumeBtn.GetComponent<Buttons>().TouchDown_Click_Event+=ResumeBtnOnClickListener;
		HomeBtn.GetComponent<Buttons>().TouchDown_Click_Event+=HomeBtnOnClickListener;
		Objective_Dialog_okBtn.GetComponent<Buttons>().TouchDown_Click_Event+=Objective_Dialog_okBtn_ClickListener;

	}

	public void Objective_Dialog_okBtn_ClickListener (GameObject sender)
	{
		ObjectiveDialogue.SetActive (false);
		// Switching the timer object off and then on forces a fresh activation even if it was
		// already active, so its components' OnEnable runs again.
		Time.SetActive (false);
		Time.SetActive (true);
		PAuseBtn.SetActive (true);
		ObjectiveText.text = string.Empty;
		// Enabling PlayerScript here is the step that lets the player act; before the OK press
		// only the objective dialog is live.
		Player.GetComponent<PlayerScript> ().enabled = true;
		JoyStick_obj.SetActive (true);
		Map.SetActive (true);
		Target.SetActive (true);
		Score_.SetActive (true);
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);
	}

	public void PauseBtnOnClickListener (GameObject sender)
	{
		// Pause works by disabling PlayerScript and hiding the controls; ResumeBtnOnClickListener
		// reverses each of these SetActive and enabled changes.
		Player.GetComponent<PlayerScript> ().enabled = false;
		PauseDialog.SetActive (true);
		Time.SetActive (false);
		JoyStick_obj.SetActive (false);
		Target.SetActive (false);
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		AdNetwork.Game_Over_Pause_Ads ();
		PAuseBtn.SetActive (false);
		MapCam.SetActive (false);
		Score_.SetActive (false);

	}

	public void RestartBtnOnClickListener (GameObject sender)
	{
		// Reloading the scene rebuilds everything, so Awake and Start run again and the objective
		// dialog state comes from the scene as saved.
		Application.LoadLevel ("GamePlay");
	}

	public void ResumeBtnOnClickListener (GameObject sender)
	{
		Player.GetComponent<PlayerScript> ().enabled = true;
		PauseDialog.SetActive (false);
		Time.SetActive (true);
		JoyStick_obj.SetActive (true);
		Target.SetActive (true);
		PAuseBtn.SetActive (true);
		// MapCam is switched off by pause, so resume must switch it back on, or the map view stays
		// blank.
		MapCam.SetActive (true);
		Score_.SetActive (true);
	}

	public void HomeBtnOnClickListener (GameObject sender)
	{
		Application.LoadLevel ("MainMenu");
	}
}
