/*
 * Wires the main menu buttons through Buttons' TouchDown_Click_Event. Play opens level selection,
 * and More Apps opens a link taken from AdNetwork. Escape raises an exit dialog, and while it is
 * up the play and more-apps Buttons components stay disabled. Both dialog answers enable them
 * again.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public AudioClip clickSound;

	//play button & self to fire touch down event
	public GameObject playButton;

	// moreapps button & self to fire touch down event
	public GameObject moreappsButton;

	public GameObject exitDialog;
	public GameObject exitDialogYesButton;
	public GameObject exitDialogNoButton;


	private RaycastHit hit;
	private Ray myRay;

	void Awake ()
	{
	}


	void Start ()
	{

		
		playButton.GetComponent<Buttons> ().TouchDown_Click_Event += PlayButton_OnClickListener;

		moreappsButton.GetComponent<Buttons> ().TouchDown_Click_Event += MoreButton_OnClickListener;
		
		exitDialogYesButton.GetComponent<Buttons> ().TouchDown_Click_Event += Exit_YesButton_OnClickListener;

		exitDialogNoButton.GetComponent<Buttons> ().TouchDown_Click_Event += Exit_NoButton_OnClickListener;
	}

	void Update ()
	{
		// GetKey is true on every frame the key is held, so this runs repeatedly; each repeat only
		// sets the same state again.
		if (Input.GetKey (KeyCode.Escape)) {

			exitDialog.SetActive (true);

			// Each path that closes or leaves the exit dialog re-enables both components, and a
			// new path must do the same or the menu stays disabled.
			playButton.GetComponent<Buttons> ().enabled = false;

			moreappsButton.GetComponent<Buttons> ().enabled = false;
		}
	}

	public void PlayButton_OnClickListener (GameObject sender)
	{

		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);
		AdNetwork.Chartboost_Interstitial_Show ();
		Application.LoadLevel ("Selection");
	}

	public void MoreButton_OnClickListener (GameObject sender)
	{

		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);

		Application.OpenURL (AdNetwork.moreAppsLink());

	}

	public void FeedbackButton_OnClickListener (GameObject sender)
	{
		
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);	

		// Plays the click sound first, then opens a mail draft through SendFeedbackMail.
		SendFeedbackMail ();
		
	}

	public void Exit_YesButton_OnClickListener (GameObject sender)
	{

		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);

		moreappsButton.GetComponent<Buttons> ().enabled = true;

		playButton.GetComponent<Buttons> ().enabled = true;
		// The buttons are restored before quitting, as in the No handler; Application.Quit has no
		// effect in the editor.
		Application.Quit ();
	}

	public void Exit_NoButton_OnClickListener (GameObject sender)
	{
		
		Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);

		moreappsButton.GetComponent<Buttons> ().enabled = true;
		
		playButton.GetComponent<Buttons> ().enabled = true;
		
		exitDialog.SetActive (false);
	}

	
	public void SendFeedbackMail ()
	{
		Application.OpenURL ("mailto:feedback@studio.example?subject=Feedback");
	}


	public void Privacy ()
	{

		Application.OpenURL ("http://studio.example/privacy.html");
	}
	



}
