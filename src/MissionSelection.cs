/*
 * Shows the level-select grid and launches the chosen level. Start reads the saved unlock count,
 * treating 0 as a first run and storing 1, then hides the first child of that many buttons and
 * wires the back button. Update raycasts from the mouse each frame and, on release over a
 * collider, matches the hit against Buttons to get a 1-based level number. A level loads only if
 * that number is within the unlock count, and it is then stored as "Level" for the gameplay and
 * result scenes.
 */
using UnityEngine;

public class MissionSelection : MonoBehaviour
{
	public GameObject loadingImage;
	public AudioClip clickSound;
	private RaycastHit hit;
	private Ray myRay;
	public GameObject[] Buttons;
	public int unlocking_no;
	public GameObject BackButton;

	/// <summary>
	/// levelSelect sets this just before it is checked, so the initial 1 is only a default.
	/// </summary>
	int levelNum = 1;

	void Awake ()
	{
		
	}

	void Start ()
	{
		// GetInt returns 0 for a missing key, so this branch runs on a fresh install.
		if (PlayerPrefs.GetInt ("unlocking_no_pref") == 0) {

			PlayerPrefs.SetInt ("unlocking_no_pref", 1); // first leve always unlock
			unlocking_no = PlayerPrefs.GetInt ("unlocking_no_pref");
	
		} else {

			unlocking_no = PlayerPrefs.GetInt ("unlocking_no_pref");

		}

		// Results can raise unlocking_no to 11; unlockLevels stops at Buttons.Length.
		unlockLevels (unlocking_no);
		BackButton.GetComponent<Buttons> ().TouchDown_Click_Event += BackButton_OnClickListener;
		
		Debug.Log ("Level" + PlayerPrefs.GetInt ("Level"));
		
	}

	void Update ()
	{
		Debug.Log ("pref" + PlayerPrefs.GetInt ("unlocking_no_pref"));

		myRay = Camera.main.ScreenPointToRay (Input.mousePosition);

		// Releases over empty space hit no collider and are ignored.
		if (Physics.Raycast (myRay, out hit)) {
			
			if (Input.GetMouseButtonUp (0)) {
				myBtnUpFunctions (hit);
			}
			
			if (Input.GetMouseButtonDown (0)) {
				myBtnDownFunctions (hit);
			}
		}

		if (Input.GetKey (KeyCode.Escape)) {

			Application.LoadLevel ("MainMenu");
			
		}

	}


	void myBtnUpFunctions (RaycastHit mhit)
	{
		
		for (int i = 0; i < Buttons.Length; i++) {
			
			// The index in Buttons sets the level number, so array order matters: index 0 is level
			// 1.
			if (mhit.collider.gameObject == Buttons [i].gameObject) {
				
				levelSelect (i);
				
				// Example: with an unlock count of 3, index 2 gives level 3, which loads, while
				// index 3 gives 4 and nothing happens.
				if (PlayerPrefs.GetInt ("unlocking_no_pref") >= levelNum) {

					Camera.main.GetComponent<AudioSource> ().PlayOneShot (clickSound);
					
					PlayerPrefs.SetInt ("Level", levelNum);
					
					PlayerPrefs.Save ();
					
					loadingImage.SetActive (true);
					
					Application.LoadLevel ("GamePlay");
				}
			}
		}
		
	}
	
	void myBtnDownFunctions (RaycastHit mhit)
	{

	}
		
	void levelSelect (int level)
	{
		levelNum = level + 1;

		Debug.Log ("(levelSelect)Level Number " + levelNum + " is Clicked ");
		
	}

	void unlockLevels (int num)
	{

		for (int i = 0; i < num && i < Buttons.Length; i++) {
			
			Debug.Log ("num" + i);
			
			// Child 0 is hidden for unlocked buttons; locked buttons keep it visible.
			Buttons [i].transform.GetChild (0).gameObject.SetActive (false);
			
		}

	}

	void BackButton_OnClickListener (GameObject sender)
	{
		loadingImage.SetActive (true);	
		Application.LoadLevel ("MainMenu");
	}

}
