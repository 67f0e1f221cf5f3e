using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: registers the scenes, starts MainMenu and plays typed commands, one a line,
/// until the end of input.
/// </summary>
public static class Program
{
	public static void Main ()
	{
		Scenes.Register ();
		Engine.Load ("MainMenu");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	/// <summary>click NAME, key Escape|Jump, drag DX DY FRAMES, wait SECONDS, look.</summary>
	public static void Run (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		var numbers = words.Skip (1).Select (w => float.TryParse (w, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray ();
		switch (words.FirstOrDefault ()) {
		case "click" when words.Length == 2:
			var target = GameObject.Find (words [1]);
			if (target == null || target.GetComponent<Collider> () == null || Camera.main == null) {
				Console.WriteLine ("no clickable object named " + words [1]);
				return;
			}
			Press (target.transform.position - Camera.main.transform.position, 0);
			break;
		case "key" when words.Length == 2 && (words [1] == "Escape" || words [1] == "Jump"):
			var key = words [1] == "Escape" ? KeyCode.Escape : KeyCode.Space;
			Input.keys.Add (key);
			Engine.Frame ();
			Input.keys.Remove (key);
			Engine.Frame ();
			break;
		case "drag" when numbers.Length == 3 && !numbers.Contains (float.NaN):
			var knob = Engine.Objects.Select (o => o.GetComponent<JoyStick> ()).FirstOrDefault (j => j != null && j.gameObject.activeInHierarchy);
			if (knob == null) {
				Console.WriteLine ("no joystick on screen");
				return;
			}
			Input.mousePosition = knob.transform.position - knob.cameraObject.transform.position;
			Input.mouseHeld = true;
			Engine.Frame ();
			Press (Input.mousePosition + new Vector3 (numbers [0], numbers [1], 0), (int)numbers [2]);
			break;
		case "wait" when numbers.Length == 1 && numbers [0] >= 0:
			Frames ((int)(numbers [0] / Engine.FrameTime));
			break;
		case "look":
			Console.WriteLine ("scene " + Engine.Scene);
			foreach (var o in Engine.Objects.Where (o => o.activeInHierarchy))
				Console.WriteLine ("  " + o.name
					+ (o.GetComponent<Collider> () != null ? " at " + o.transform.position : "")
					+ (o.GetComponent<TextMesh> () != null ? " text \"" + o.GetComponent<TextMesh> ().text + "\"" : "")
					+ (o.GetComponent<Animation> ()?.clip != null ? " clip " + o.GetComponent<Animation> ().clip : ""));
			break;
		default:
			Console.WriteLine ("unknown command: " + line);
			break;
		}
	}

	/// <summary>
	/// Holds the mouse at a screen point for one frame and the frames given, lets go for a frame,
	/// and runs one more so that what it led to is on screen, as after a key.
	/// </summary>
	static void Press (Vector3 at, int frames)
	{
		Input.mousePosition = at;
		Input.mouseHeld = true;
		Frames (frames + 1);
		Input.mouseHeld = false;
		Frames (2);
	}

	static void Frames (int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame ();
	}
}
