// Stand-in for the Unity engine's physics (not the engine's code): every collider is an axis-aligned box at
// its transform's world position, enough for the scripts' triggers, the character's moves and a ray.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;

		internal virtual Vector3 Size { get { return Vector3.zero; } }
		internal virtual Vector3 Center { get { return Vector3.zero; } }

		internal Vector3 Min { get { return transform.position + Center - Size / 2; } }
		internal Vector3 Max { get { return transform.position + Center + Size / 2; } }

		internal bool Overlaps(Collider other)
		{
			Vector3 a = Min, b = Max, c = other.Min, d = other.Max;
			return a.x < d.x && c.x < b.x && a.y < d.y && c.y < b.y && a.z < d.z && c.z < b.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 Size { get { return size; } }
		internal override Vector3 Center { get { return center; } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		public bool isGrounded { get; private set; }

		internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }
		internal override Vector3 Center { get { return center; } }

		/// <summary>Moves; stands on what it comes down onto from above, and tells its behaviours of every collider it meets.</summary>
		public void Move(Vector3 motion)
		{
			float bottom = Min.y;
			// Unity's CharacterController is a capsule that is stopped by solid colliders and
			// slides along them. This stub is a box, moves the full motion through them, and only
			// lifts onto a top it comes down onto.
			transform.position += motion;
			isGrounded = false;
			List<Collider> met = new List<Collider>();
			foreach (Collider other in Physics.Colliders())
			{
				if (other == this || other.isTrigger || !Overlaps(other))
					continue;
				float top = other.Max.y;
				if (motion.y < 0 && bottom >= top - 0.001f)
				{
					transform.position += new Vector3(0, top - Min.y, 0);
					isGrounded = true;
				}
				met.Add(other);
			}
			foreach (Collider other in met)
				foreach (Component c in gameObject.components.ToArray())
					if (c is MonoBehaviour)
						Engine.Call((MonoBehaviour)c, "OnControllerColliderHit", new ControllerColliderHit { collider = other });
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled)
							all.Add((Collider)c);
			return all;
		}

		internal static void Clear()
		{
			touching.Clear();
		}

		/// <summary>After the frame's Updates: each pair, one of them a trigger, that begins to overlap hears OnTriggerEnter.</summary>
		internal static void Step()
		{
			List<Collider> all = Colliders();
			all.Sort((a, b) => a.Min.z.CompareTo(b.Min.z));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				float end = all[i].Max.z;
				for (int j = i + 1; j < all.Count && all[j].Min.z < end; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b))
						continue;
					now.Add((a, b));
					now.Add((b, a));
					if (!touching.Contains((a, b)))
						entered.Add((a, b));
				}
			}
			// This stub sends only OnTriggerEnter. Unity also sends OnTriggerStay and
			// OnTriggerExit.
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				Tell(a, b);
				Tell(b, a);
			}
		}

		static void Tell(Collider to, Collider other)
		{
			foreach (Component c in to.gameObject.components.ToArray())
				if (c is MonoBehaviour && !to.destroyed)
					Engine.Call((MonoBehaviour)c, "OnTriggerEnter", other);
		}

		/// <summary>The nearest enabled collider that the ray meets within the distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance;
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			foreach (Collider c in Colliders())
			{
				Vector3 lo = c.Min, hi = c.Max;
				float[] min = { lo.x, lo.y, lo.z }, max = { hi.x, hi.y, hi.z };
				// Here a ray that starts inside a box gets near = 0 and hits it. Unity's Raycast
				// does not detect colliders its origin is inside.
				float near = 0, far = best;
				for (int k = 0; k < 3 && near <= far; k++)
				{
					if (d[k] == 0)
					{
						if (o[k] < min[k] || o[k] > max[k])
							far = -1;
						continue;
					}
					float t1 = (min[k] - o[k]) / d[k], t2 = (max[k] - o[k]) / d[k];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && far >= 0)
				{
					best = near;
					hit.collider = c;
					hit.point = origin + direction * near;
				}
			}
			return hit.collider != null;
		}
	}
}
