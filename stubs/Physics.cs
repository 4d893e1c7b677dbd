// Stand-in for Unity's physics (UnityEngine): every Collider is an axis-aligned box around its transform,
// not scaled or turned with it. Rays hit the nearest box; overlapping boxes of different roots get the
// trigger and collision messages after each frame's LateUpdate. Nothing moves by itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public Vector3 center, size = Vector3.one;
		public bool isTrigger;

		internal Vector3 Min => transform.TransformPoint(center) - size / 2;
		internal Vector3 Max => transform.TransformPoint(center) + size / 2;

		internal bool Holds (Vector3 point)
		{
			Vector3 min = Min, max = Max;
			for (int i = 0; i < 3; i++) if (point[i] < min[i] || point[i] > max[i]) return false;
			return true;
		}

		public bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 min = Min, max = Max;
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				float origin = ray.origin[i], direction = ray.direction[i];
				if (Math.Abs(direction) < 1e-9f)
				{
					if (origin < min[i] || origin > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - origin) / direction, t2 = (max[i] - origin) / direction;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = this };
			return true;
		}
	}

	/// <summary>A point box at its centre; the host sets what the wheel reports.</summary>
	public class WheelCollider : Collider
	{
		public float radius, suspensionDistance, steerAngle, rpm;
		public WheelCollider () { size = Vector3.zero; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Collision
	{
		/// <summary>The other side's Rigidbody object (itself or a parent), else its collider's.</summary>
		public GameObject gameObject;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders () => Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();

		/// <summary>The nearest hit, skipping triggers and boxes that hold the origin.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			bool found = false;
			// Unity's default settings let such queries hit triggers too; this stub always leaves
			// them out.
			foreach (var collider in Colliders())
				if (!collider.isTrigger && !collider.Holds(origin) && collider.Raycast(new Ray(origin, direction), out RaycastHit hit, maxDistance))
				{
					hitInfo = hit;
					maxDistance = hit.distance;
					found = true;
				}
			return found;
		}

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo) => Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));

		static bool Overlap (Collider a, Collider b)
		{
			Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
			for (int i = 0; i < 3; i++) if (aMin[i] >= bMax[i] || bMin[i] >= aMax[i]) return false;
			return true;
		}

		internal static void Contacts ()
		{
			var all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].transform.root != all[j].transform.root && Overlap(all[i], all[j])) now.Add((all[i], all[j]));
			foreach (var pair in now.Except(touching)) Contact(pair.Item1, pair.Item2, "Enter");
			foreach (var pair in touching.Except(now)) Contact(pair.Item1, pair.Item2, "Exit");
			touching = now;
		}

		static void Contact (Collider a, Collider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				Send(a, "OnTrigger" + phase, b);
				Send(b, "OnTrigger" + phase, a);
			}
			else if (phase == "Enter")
			{
				// Only the Enter phase of a collision is sent: unlike Unity, there is no
				// OnCollisionExit and no Stay message for triggers or collisions.
				Send(a, "OnCollisionEnter", new Collision { gameObject = Body(b) });
				Send(b, "OnCollisionEnter", new Collision { gameObject = Body(a) });
			}
		}

		static GameObject Body (Collider collider)
		{
			for (Transform t = collider.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null) return t.gameObject;
			return collider.gameObject;
		}

		static void Send (Collider to, string message, object argument)
		{
			if (to.gameObject.activeInHierarchy) to.gameObject.SendMessage(message, argument);
		}
	}
}
