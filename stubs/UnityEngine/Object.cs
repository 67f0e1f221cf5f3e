// Stand-in for Unity's object model (UnityEngine is an engine that can't run here): game objects,
// components, behaviours and the transform hierarchy, with only the members that are called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { owner = this };
			Engine.Objects.Add (this);
		}

		public GameObject gameObject => this;

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Activating wakes the tree's behaviours (Awake once, then OnEnable); deactivating stops the
		/// coroutines of that tree.
		/// </summary>
		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (Engine.loading || was == activeInHierarchy)
				return;
			// Deactivating sends no OnDisable in this stub, unlike Unity; here it only drops the
			// coroutines of behaviours that are now inactive.
			if (value)
				Engine.Wake (this);
			else
				Engine.routines.RemoveAll (r => !r.owner.gameObject.activeInHierarchy);
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T GetComponentInParent<T> () where T : class => GetComponent<T> () ?? transform.parent?.gameObject.GetComponentInParent<T> ();

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		Component AddComponent (Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (!components.Any (need.type.IsInstanceOfType))
					AddComponent (need.type);
			// The new component gets no Awake or OnEnable here, unlike Unity, which calls them at
			// once on an active object; here they wait for Engine.Wake.
			var component = (Component)Activator.CreateInstance (type);
			component.owner = this;
			components.Add (component);
			return component;
		}

		/// <summary>
		/// A name is matched whole in this stub, unlike Unity, which also treats '/' in the name as
		/// a path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) => Engine.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;

		public string tag { get => owner.tag; set => owner.tag = value; }

		public override string name { get => owner.name; set => owner.name = value; }

		public T GetComponent<T> () => owner.GetComponent<T> ();
		public T GetComponentInParent<T> () where T : class => owner.GetComponentInParent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		/// <summary>Runs to the first yield now, then resumes as Engine.Frame says.</summary>
		public void StartCoroutine (IEnumerator routine) => Engine.Resume (new Engine.Routine { owner = this, body = routine });
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent (Type type) => this.type = type;
	}

	/// <summary>Position and rotation are the world's; the local ones are relative to the parent.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set {
				var at = position;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = at;
			}
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Transform GetChild (int index) => children [index];
		public Vector3 TransformDirection (Vector3 direction) => rotation * direction;
		public void Rotate (float x, float y, float z) => localRotation = localRotation * Quaternion.Euler (x, y, z);

		public void LookAt (Transform target)
		{
			var d = target.position - position;
			double yaw = Math.Atan2 (d.x, d.z), pitch = -Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z));
			rotation = Quaternion.Euler ((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
		}
	}
}

// Unity's UI namespace, which foxcollision imports and no script calls.
namespace UnityEngine.UI
{
	class Unused { }
}
