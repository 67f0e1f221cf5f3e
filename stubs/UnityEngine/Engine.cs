// Stand-in for the Unity engine's player loop (UnityEngine is an engine that can't run here):
// scenes built by the host, frames of 1/30 s, the life-cycle messages, coroutines and what the
// device would show or do, reported as one line each on standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in: it fills Scenes, loads the first one and runs frames.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action> ();
		public static readonly List<GameObject> Objects = new List<GameObject> ();
		public static string Scene { get; private set; }

		/// <summary>A coroutine, resumed after the frame it last ran in once the clock reaches at.</summary>
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public double at; }

		internal static bool loading;
		internal static readonly List<Routine> routines = new List<Routine> ();
		internal static string pending;
		internal static double clock;
		static int frame;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		public static void Report (string line) => Console.WriteLine (line);

		/// <summary>Replaces every object with the named scene, then wakes what is active.</summary>
		public static void Load (string name)
		{
			Objects.Clear ();
			routines.Clear ();
			touching.Clear ();
			pending = null;
			loading = true;
			Scenes [name] ();
			loading = false;
			Scene = name;
			Report ("scene: " + name);
			foreach (var root in Objects.Where (o => o.transform.parent == null && o.activeSelf).ToList ())
				Wake (root);
		}

		/// <summary>Awake once, then OnEnable, for the behaviours of an active tree.</summary>
		internal static void Wake (GameObject o)
		{
			foreach (var b in o.components.OfType<MonoBehaviour> ().ToList ()) {
				if (!b.awake) {
					b.awake = true;
					Send (b, "Awake");
				}
				if (b.enabled)
					Send (b, "OnEnable");
			}
			foreach (var child in o.transform.children.Where (c => c.gameObject.activeSelf).ToList ())
				Wake (child.gameObject);
		}

		/// <summary>
		/// Calls a message by name, as Unity does; an exception is logged and the frame goes on.
		/// </summary>
		static void Send (MonoBehaviour b, string message, params object[] args)
		{
			var key = (b.GetType (), message);
			if (!methods.TryGetValue (key, out var method))
				methods [key] = method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				method?.Invoke (b, args);
			} catch (TargetInvocationException e) {
				Fail (e.InnerException, b.GetType ().Name + "." + message);
			}
		}

		static void Fail (Exception e, string where)
		{
			Debug.Log (e);
			Console.Error.WriteLine (e.GetType ().Name + " in " + where + ": " + e.Message);
		}

		internal static void Resume (Routine r)
		{
			bool more;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Fail (e, "a coroutine of " + r.owner.GetType ().Name);
				more = false;
			}
			routines.Remove (r);
			if (!more)
				return;
			r.frame = frame;
			r.at = clock + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
			routines.Add (r);
		}

		/// <summary>
		/// One frame: Start, Update, coroutines, contacts, then a scene load that was asked for.
		/// </summary>
		public static void Frame ()
		{
			frame++;
			clock += Time.deltaTime;
			var live = Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in live.Where (b => !b.started))
				if (b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send (b, "Start");
				}
			foreach (var b in live)
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Send (b, "Update");
			foreach (var r in routines.ToList ())
				if (routines.Contains (r) && r.frame < frame && clock + 1e-6 >= r.at)
					Resume (r);
			Contacts ();
			Input.EndFrame ();
			if (pending != null)
				Load (pending);
		}

		/// <summary>Boxes that begin or stop overlapping tell the behaviours on both sides.</summary>
		static void Contacts ()
		{
			var boxes = Physics.Boxes ().ToList ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (boxes [i].Overlaps (boxes [j]))
						now.Add ((boxes [i], boxes [j]));
			foreach (var pair in now.Where (p => !touching.Contains (p)).ToList ())
				Collide ("OnCollisionEnter", pair);
			foreach (var pair in touching.Where (p => !now.Contains (p)).ToList ())
				Collide ("OnCollisionExit", pair);
			touching.Clear ();
			touching.UnionWith (now);
		}

		static void Collide (string message, (Collider a, Collider b) pair)
		{
			foreach (var b in pair.a.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				Send (b, message, new Collision (pair.b));
			foreach (var b in pair.b.gameObject.components.OfType<MonoBehaviour> ().ToList ())
				Send (b, message, new Collision (pair.a));
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime => Engine.FrameTime * timeScale;
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform;

		/// <summary>Loads at the end of the frame; an unknown name is logged and changes nothing.</summary>
		public static void LoadLevel (string name)
		{
			if (Engine.Scenes.ContainsKey (name))
				Engine.pending = name;
			else
				Debug.Log ("Error: scene '" + name + "' is not in the build");
		}

		public static void OpenURL (string url) => Engine.Report ("open: " + url);
		public static void Quit () => Engine.Report ("quit");
	}

	/// <summary>Logs go to Player.log, not the screen.</summary>
	public static class Debug
	{
		static System.IO.StreamWriter log;

		public static void Log (object message)
		{
			log ??= new System.IO.StreamWriter ("Player.log", true) { AutoFlush = true };
			log.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Kept in memory; Save writes playerprefs.txt, which the next run loads.</summary>
	public static class PlayerPrefs
	{
		const string File = "playerprefs.txt";
		static readonly Dictionary<string, string> values = System.IO.File.Exists (File)
			? System.IO.File.ReadAllLines (File).Select (l => l.Split ('\t', 2)).ToDictionary (p => p [0], p => p [1])
			: new Dictionary<string, string> ();

		public static int GetInt (string key) => values.TryGetValue (key, out var v) && int.TryParse (v, out var i) ? i : 0;
		public static void SetInt (string key, int value) => values [key] = value.ToString ();
		public static string GetString (string key) => values.TryGetValue (key, out var v) ? v : "";
		public static void SetString (string key, string value) => values [key] = value;
		public static void DeleteAll () => values.Clear ();
		public static void Save () => System.IO.File.WriteAllLines (File, values.Select (p => p.Key + "\t" + p.Value));
	}

	public enum KeyCode { Escape, Space }

	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>The host sets what is held for the next frame; "down" and "up" last one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static Touch[] touches = new Touch[0];
		static bool mouseWas, spaceWas;

		public static bool GetMouseButton (int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonDown (int button) => GetMouseButton (button) && !mouseWas;
		public static bool GetMouseButtonUp (int button) => button == 0 && !mouseHeld && mouseWas;
		public static bool GetKey (KeyCode key) => keys.Contains (key);

		/// <summary>"Jump" is the space key.</summary>
		public static bool GetButtonDown (string name) => name == "Jump" && keys.Contains (KeyCode.Space) && !spaceWas;
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches [index];

		internal static void EndFrame ()
		{
			mouseWas = mouseHeld;
			spaceWas = keys.Contains (KeyCode.Space);
		}
	}
}
