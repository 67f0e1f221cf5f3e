// Stand-in for Unity's animation, rendering, text and sound components (UnityEngine is an engine
// that can't run here): nothing is drawn or heard; each records what it would show, and a sound
// is reported as one line.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueueMode { CompleteOthers }

	public class AnimationState
	{
		public float speed = 1f;
	}

	/// <summary>Clips have no length here: clip is the one playing, queued the one that follows it.</summary>
	public class Animation : Behaviour
	{
		public string clip, queued;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public void Play () => Play ("default");

		public void Play (string animation)
		{
			clip = animation;
			queued = null;
		}

		public void CrossFade (string animation) => Play (animation);

		public void PlayQueued (string animation, QueueMode mode)
		{
			if (clip == null)
				Play (animation);
			else
				queued = animation;
		}

		public void Stop () => clip = queued = null;

		public AnimationState this [string animation] => states.TryGetValue (animation, out var state) ? state : states [animation] = new AnimationState ();
	}

	public class Texture : Object { }

	public class Material
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip) => Engine.Report ("sound: " + clip?.name);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}
}
