/*
 * Builds each scene's objects in code. Register maps scene names to builders, and Engine.Load runs
 * one with loading set, then wakes the active roots. The helpers stack: Make places an object, Box
 * adds a Collider, Button adds a Buttons component with an optional listener, and Hidden
 * deactivates. Hidden objects get no Awake or OnEnable until something activates them. Each
 * builder then hands its objects to the public fields of the game's scripts.
 */
using UnityEngine;

/// <summary>
/// The scenes' contents, as the scene files would hold them: each builder creates the objects,
/// adds the scripts and sets their public fields as the inspector would. The main camera looks
/// along +z from z = -10, so a screen point (x, y) falls on the world's (x, y).
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The index fixes each kind's lane in GamePlay, at x = 4 * index, and indices 0 and 1 get five
	/// copies instead of three.
	/// </summary>
	public static readonly string[] Prey = { "RABBIT", "CHICKEN", "STAG_", "SHEEP", "GOAT", "ZEBRA", "COW" };

	public static void Register ()
	{
		Engine.Scenes ["MainMenu"] = MainMenu;
		Engine.Scenes ["Selection"] = Selection;
		Engine.Scenes ["GamePlay"] = GamePlay;
		Engine.Scenes ["MissionComplete"] = MissionComplete;
	}

	/// <summary>
	/// The parent is set before the position, and the position setter turns world coordinates into
	/// local ones, so x, y and z are world coordinates for children too; a null parent makes a
	/// root.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var made = new GameObject (name);
		made.transform.parent = parent?.transform;
		made.transform.position = new Vector3 (x, y, z);
		return made;
	}

	/// <summary>
	/// The host's click command refuses any object without a Collider, so everything meant to be
	/// clicked is made through here.
	/// </summary>
	static GameObject Box (string name, GameObject parent, float x, float y, float z = 0)
	{
		var box = Make (name, parent, x, y, z);
		box.AddComponent<Collider> ();
		return box;
	}

	static GameObject Button (string name, GameObject parent, float x, float y, Buttons.TouchDown_Click_Handler listener = null)
	{
		var button = Box (name, parent, x, y);
		button.AddComponent<Buttons> ().TouchDown_Click_Event += listener;
		return button;
	}

	/// <summary>
	/// During a build Engine.loading is set, so SetActive only clears activeSelf. Children added
	/// earlier, such as exitDialog's buttons, stay activeSelf but count as inactive through
	/// activeInHierarchy.
	/// </summary>
	static GameObject Hidden (GameObject made)
	{
		made.SetActive (false);
		return made;
	}

	static TextMesh Text (string name, GameObject parent) => Make (name, parent).AddComponent<TextMesh> ();

	static AudioClip Clip (string name) => new AudioClip { name = name };

	static Camera MainCamera (string name)
	{
		var camera = Make (name, null, 0, 0, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<AudioSource> ();
		return camera.AddComponent<Camera> ();
	}

	static void MainMenu ()
	{
		MainCamera ("Main Camera");
		var menu = Make ("MainMenu").AddComponent<MainMenu> ();
		menu.clickSound = Clip ("click");
		menu.playButton = Button ("playButton", null, 0, 4);
		menu.moreappsButton = Button ("moreappsButton", null, 0, 2);
		menu.exitDialog = Make ("exitDialog");
		menu.exitDialogYesButton = Button ("exitDialogYesButton", menu.exitDialog, -3, -1);
		menu.exitDialogNoButton = Button ("exitDialogNoButton", menu.exitDialog, 3, -1);
		Hidden (menu.exitDialog);
		Button ("feedbackButton", null, -4, -4, menu.FeedbackButton_OnClickListener);
		Button ("privacyButton", null, 4, -4, sender => menu.Privacy ());
	}

	/// <summary>Levels 1-5 on the row y = 0, 6-10 on y = -3; nothing here lies under a click that loads it.</summary>
	static void Selection ()
	{
		MainCamera ("Main Camera");
		var selection = Make ("MissionSelection").AddComponent<MissionSelection> ();
		selection.clickSound = Clip ("click");
		selection.loadingImage = Hidden (Make ("loadingImage"));
		selection.Buttons = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			// Example: i = 7 gives x = -6 + 3 * 2 = 0 and y = -3 * 1 = -3, so Level8 sits at (0,
			// -3). These are Boxes, not Buttons, so they carry a Collider but no Buttons
			// component.
			selection.Buttons [i] = Box ("Level" + (i + 1), null, -6 + 3 * (i % 5), -3 * (i / 5));
			// With Make's default coordinates the Lock lies at the world origin, not on its
			// button, because Make sets world positions after parenting.
			Make ("Lock", selection.Buttons [i]);
		}
		selection.BackButton = Button ("BackButton", null, -8, -6);
	}

	/// <summary>
	/// The fox starts at the origin facing +z. Each kind of prey walks its own lane along +z, four
	/// units apart in x from the rabbits straight ahead, five rabbits and chickens and three of the
	/// others, enough for every level; the lion and the bear stand to the left and
	/// the water lies behind. The HUD floats above the field (y >= 40) and the joystick below it, on
	/// its own camera.
	/// </summary>
	static void GamePlay ()
	{
		var mainCam = MainCamera ("Main Camera");
		var secondCam = MainCamera ("SecondCam");
		secondCam.gameObject.AddComponent<Animation> ();
		secondCam.enabled = false;

		var player = Make ("Player");
		player.tag = "Player";
		var driver = player.AddComponent<PlayerScript> ();
		// While disabled, PlayerScript gets no OnEnable at load and no Start or Update from
		// Engine.Frame.
		driver.enabled = false;
		// This builder never adds a CharacterController. One exists only if PlayerScript declares
		// RequireComponent for it, which AddComponent honours; otherwise GetComponent gives null
		// and this line throws.
		player.GetComponent<CharacterController> ().center = new Vector3 (0, 0.5f, 0);
		var fox = Box ("FOX_model", player, 0, 0.5f);
		fox.AddComponent<Animation> ();
		var bite = fox.AddComponent<foxcollision> ();
		driver.PlayerObject = fox;
		var body = Make ("Fox_Body", fox).AddComponent<Renderer> ();
		body.material.mainTexture = new Texture { name = "FOX_brown" };

		// The host's drag command uses the knob's position minus this camera's as the screen
		// point: (-8, -104, 0) - (0, -100, -10) = (-8, -4, 10).
		var guiCamera = Make ("GUICamera", null, 0, -100, -10);
		guiCamera.AddComponent<Camera> ();
		var joyStick = Make ("JoyStick", null, -8, -104);
		var knob = Box ("joystick1", joyStick, -8, -104);
		knob.AddComponent<JoyStick> ().cameraObject = guiCamera;
		knob.AddComponent<Renderer> ();
		var pad = Make ("joystick2", joyStick, -8, -104);
		pad.AddComponent<Renderer> ();
		Button ("jumpButton", joyStick, 8, 40, driver.JumbButton_OnClick);
		driver.moveJoystickObject = knob;
		// Hiding the JoyStick root also hides the knob, the pad and jumpButton beneath it.
		Hidden (joyStick);

		var control = Make ("GameController").AddComponent<GameControllerScript> ();
		control.clickSound = Clip ("click");
		control.ObjectiveDialogue = Make ("ObjectiveDialogue");
		control.Objective_Dialog_okBtn = Button ("Objective_Dialog_okBtn", control.ObjectiveDialogue, 0, 42);
		control.ObjectiveText = Text ("ObjectiveText", control.ObjectiveDialogue);
		control.PAuseBtn = Button ("PAuseBtn", null, 8, 48);
		control.PauseDialog = Make ("PauseDialog");
		control.RestartBtn = Button ("RestartBtn", control.PauseDialog, -3, 44);
		control.ResumeBtn = Button ("ResumeBtn", control.PauseDialog, 0, 44);
		control.HomeBtn = Button ("HomeBtn", control.PauseDialog, 3, 44);
		Hidden (control.PauseDialog);
		control.Map = Hidden (Make ("Map"));
		control.MapImage = Make ("MapImage", control.Map);
		control.MapCam = Make ("MapCam");
		control.Time = Make ("Time");
		// Time is active at load, so its OnEnable starts the countdown during Engine.Load. At one
		// WaitForSeconds (1) per step and 1/30-second frames, 120 seconds run out after about 3600
		// frames at timeScale 1.
		var timer = control.Time.AddComponent<TimerScript> ();
		timer.timeText = control.Time.AddComponent<TextMesh> ();
		timer.seconds = 120;
		control.Target = Hidden (Make ("Target"));
		control.Score_ = Hidden (Make ("Score_"));
		control.Player = player;
		control.JoyStick_obj = joyStick;
		control.Fox_Body = body.gameObject;
		control.texts = new Texture[] { new Texture { name = "FOX_red" }, new Texture { name = "FOX_yellow" } };

		var objectives = Make ("SetGameObjectives").AddComponent<SetGameObjectives> ();
		objectives.Objectives_Count = Text ("Objectives_Count", control.Target);
		objectives.Total_Objectives = Text ("Total_Objectives", control.Target);
		objectives.Start_Objective_Text = control.ObjectiveText;
		objectives.TArget_parent = control.Target;

		bite.MainCam = mainCam;
		bite.SecondCam = secondCam;
		bite.joystick1 = knob;
		bite.joystick2 = pad;
		bite.scoretextmesh = control.Score_.AddComponent<TextMesh> ();
		bite.flash_text = Text ("flash_text", null);
		bite.pauseBtn = control.PAuseBtn;
		// Each public AudioClip field of foxcollision gets a clip named after that field, so any
		// sound report shows the field's name.
		foreach (var field in typeof (foxcollision).GetFields ())
			if (field.FieldType == typeof (AudioClip))
				field.SetValue (bite, Clip (field.Name));

		for (int kind = 0; kind < Prey.Length; kind++)
			for (int n = 0; n < (kind < 2 ? 5 : 3); n++) {
				// Example: kind 2 (STAG_) with n = 1 is placed at (8, 0.5, 12), and the rabbits
				// take x = 0 from z = 8 to 24. The loop makes 2 * 5 + 5 * 3 = 25 prey.
				var prey = Box (Prey [kind], null, 4 * kind, 0.5f, 8 + 4 * n);
				prey.tag = "Enemy";
				prey.AddComponent<Animation> ();
				prey.AddComponent<hoMove> ().speed = 0.5f;
				Make ("Model", prey);
				Make ("Shadow", prey);
				Make ("MapIcon", prey).layer = 8;
			}
		Box ("Lion_An", null, -6, 0.5f, 8).AddComponent<Animation> ();
		Box ("BEAR", null, -12, 0.5f, 8).AddComponent<Animation> ();
		// Component.tag writes through to the Water object, so the tag belongs to the GameObject.
		var water = Box ("Water", null, 0, 0, -5).GetComponent<Collider> ();
		water.tag = "water";
		water.size = new Vector3 (4, 0.2f, 4);
	}

	static void MissionComplete ()
	{
		MainCamera ("Main Camera");
		var results = Make ("LevelComplete");
		results.AddComponent<AudioSource> ();
		var complete = results.AddComponent<LevelCompleteScript> ();
		complete.clickSound = Clip ("click");
		complete.GameObjects = Make ("GameObjects");
		complete.homeButton = Button ("homeButton", complete.GameObjects, -4, -6);
		complete.RefreshButton = Button ("RefreshButton", complete.GameObjects, 0, -6);
		complete.NextButton = Button ("NextButton", complete.GameObjects, 4, -6);
		complete.RateDialog = Make ("RateDialog");
		complete.RateDialogYesButton = Button ("RateDialogYesButton", complete.RateDialog, -2, 2);
		complete.RateDialogNoButton = Button ("RateDialogNoButton", complete.RateDialog, 2, 2);
		complete.score = Text ("score", null);
		complete.loading = Hidden (Make ("loading"));
		complete.gameoverImage = Hidden (Make ("gameoverImage"));
		complete.gamecompleteImage = Hidden (Make ("gamecompleteImage"));
		Button ("PopUpButton", null, 6, 4, sender => complete.PopUpButton ());
	}
}
