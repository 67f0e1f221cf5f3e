// Stand-in for Unity's physics and cameras (UnityEngine is an engine that can't run here): every
// collider is an axis-aligned box, the ground is the plane y = 0 or a box's top, and a camera's
// screen is one world unit a screen unit.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3 (1, 1, 1);

		internal Vector3 min => transform.position + center - size / 2;
		internal Vector3 max => transform.position + center + size / 2;

		internal bool Overlaps (Collider other)
		{
			for (int i = 0; i < 3; i++)
				if (min [i] >= other.max [i] || other.min [i] >= max [i])
					return false;
			return true;
		}

		/// <summary>Distance along the ray to the box; a ray that starts inside misses.</summary>
		internal bool Hit (Ray ray, out float distance)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin [i], d = ray.direction [i];
				if (d == 0) {
					if (o < min [i] || o > max [i])
						return false;
					continue;
				}
				float t1 = (min [i] - o) / d, t2 = (max [i] - o) / d;
				near = System.Math.Max (near, System.Math.Min (t1, t2));
				far = System.Math.Min (far, System.Math.Max (t1, t2));
			}
			distance = near;
			return near > 0 && near <= far;
		}
	}

	public class CharacterController : Collider
	{
		/// <summary>Moves by speed times deltaTime on x and z.</summary>
		public void SimpleMove (Vector3 speed) => Move (new Vector3 (speed.x, 0, speed.z) * Time.deltaTime);

		public bool isGrounded { get; private set; }

		/// <summary>Stops on the highest of y = 0 and the tops of boxes that were at or below its feet.</summary>
		public void Move (Vector3 motion)
		{
			float feet = min.y, floor = 0;
			transform.position += motion;
			foreach (var box in Physics.Boxes ())
				if (box.max.y <= feet && box.min.x < max.x && min.x < box.max.x && box.min.z < max.z && min.z < box.max.z)
					floor = System.Math.Max (floor, box.max.y);
			isGrounded = min.y <= floor;
			if (isGrounded)
				transform.position = new Vector3 (transform.position.x, floor - center.y + size.y / 2, transform.position.z);
		}
	}

	public class Collision
	{
		public readonly Collider collider;

		public Collision (Collider other) => collider = other;
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;

		public Transform transform => collider.transform;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction.normalized);
		public Vector3 GetPoint (float distance) => origin + direction * distance;
	}

	public struct Plane
	{
		public Vector3 normal;
		public float distance;

		public void SetNormalAndPosition (Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot (normal, inPoint);
		}

		public bool Raycast (Ray ray, out float enter)
		{
			float facing = Vector3.Dot (normal, ray.direction);
			enter = facing == 0 ? 0 : -(Vector3.Dot (normal, ray.origin) + distance) / facing;
			return facing != 0 && enter > 0;
		}
	}

	public static class Physics
	{
		internal static IEnumerable<Collider> Boxes () => Engine.Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<Collider> ());

		/// <summary>The nearest box of an active object along the ray.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = default (RaycastHit);
			hit.distance = maxDistance;
			foreach (var box in Boxes ())
				if (box.Hit (ray, out var distance) && distance <= hit.distance) {
					hit.collider = box;
					hit.distance = distance;
				}
			return hit.collider != null;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) => Raycast (new Ray (origin, direction), out hit, maxDistance);
	}

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main => Engine.Objects.Where (o => o.tag == "MainCamera" && o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);
		public Ray ScreenPointToRay (Vector3 position) => new Ray (transform.position + new Vector3 (position.x, position.y, 0), transform.forward);
	}
}
