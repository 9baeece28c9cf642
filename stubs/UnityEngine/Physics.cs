// Stand-in for the Unity engine: plain physics. Spheres and capsules are spheres of their radius around their
// object, a mesh is the level plane through its object; queries see solid (non-trigger) colliders only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal bool IsLive { get { return enabled && IsAlive && gameObject.activeInHierarchy && !gameObject.m_IsPrefab; } }
		internal Vector3 Center { get { return transform.position; } }
		internal virtual float Radius { get { return -1f; } }

		/// <summary>Distance along the ray to this collider, or -1.</summary>
		internal float Hit(Vector3 origin, Vector3 dir)
		{
			if (Radius < 0f)
			{
				if (Math.Abs(dir.y) < 1e-6f) return -1f;
				float d = (Center.y - origin.y) / dir.y;
				return d >= 0f ? d : -1f;
			}
			Vector3 oc = origin - Center;
			float b = Vector3.Dot(oc, dir), c = Vector3.Dot(oc, oc) - Radius * Radius;
			if (c <= 0f) return -1f;
			float disc = b * b - c;
			if (disc < 0f || b > 0f) return -1f;
			return -b - (float)Math.Sqrt(disc);
		}

		internal bool Touches(Vector3 center, float radius)
		{
			if (Radius < 0f) return Math.Abs(center.y - Center.y) <= radius;
			return Vector3.Distance(center, Center) <= radius + Radius;
		}

		internal bool Touches(Collider other)
		{
			if (Radius >= 0f) return other.Touches(Center, Radius);
			return other.Radius >= 0f && Touches(other.Center, other.Radius);
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;

		/// <summary>
		/// The body jumps to the position at once, while Unity moves a rigidbody there during the
		/// next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public struct LayerMask
	{
		static readonly List<string> s_Names = new List<string> { "Default" };
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>Numbers a layer name on first use.</summary>
		public static int NameToLayer(string layerName)
		{
			// Unity gives -1 for a layer name not set in its settings and never adds one.
			if (!s_Names.Contains(layerName)) s_Names.Add(layerName);
			return s_Names.IndexOf(layerName);
		}

		public static int GetMask(params string[] layerNames)
		{
			return layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
		}
	}

	public static class Physics
	{
		static IEnumerable<Collider> Solid(int layerMask)
		{
			// Triggers are always left out here, while Unity's queries hit triggers too by default
			// (Physics.queriesHitTriggers).
			return Colliders().Where(c => !c.isTrigger && (layerMask & 1 << c.gameObject.layer) != 0);
		}

		static Collider[] Colliders()
		{
			return Engine.s_Objects.ToArray().SelectMany(g => g.m_Components.OfType<Collider>()).Where(c => c.IsLive).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			Vector3 dir = ray.direction.normalized;
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Solid(layerMask))
			{
				float d = c.Hit(ray.origin, dir);
				if (d >= 0f && d <= maxDistance && d < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.origin + dir * d };
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Solid(layerMask).Where(c => c.Touches(position, radius)).ToArray();
		}

		/// <summary>One physics step: bodies and agents move, and colliders that start to touch send OnTriggerEnter.</summary>
		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.s_Objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb != null && !rb.isKinematic)
				{
					if (rb.useGravity) rb.velocity.y -= 9.81f * dt;
					// Bodies pass through solid colliders here with no contact response, unlike
					// Unity's physics.
					go.transform.position = go.transform.position + rb.velocity * dt;
				}
				NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
				if (agent != null && agent.enabled && agent.m_HasDestination) agent.Walk(dt);
			}
			Collider[] all = Colliders();
			Rigidbody[] bodies = all.Select(c => c.GetComponentInParent<Rigidbody>()).ToArray();
			var touching = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && a.gameObject != b.gameObject && a.Touches(b))
						touching.Add((a, b));
				}
			HashSet<(Collider, Collider)> before = Engine.s_Touching;
			Engine.s_Touching = touching;
			foreach (var pair in touching)
				if (!before.Contains(pair))
				{
					if (pair.Item1.IsAlive) Engine.Send(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
					if (pair.Item2.IsAlive) Engine.Send(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1);
				}
		}
	}

	/// <summary>Walks straight to its destination at its speed, facing where it goes.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		internal Vector3 m_Destination;
		internal bool m_HasDestination;

		/// <summary>
		/// This always returns true, and the agent walks in a straight line; Unity can refuse a
		/// target and plans a path over the navigation mesh.
		/// </summary>
		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasDestination = true;
			return true;
		}

		internal void Walk(float dt)
		{
			Vector3 to = m_Destination - transform.position;
			float step = speed * dt;
			if (to.magnitude < 1e-4f) return;
			transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0f, to.z));
			transform.position = to.magnitude <= step ? m_Destination : transform.position + to.normalized * step;
		}
	}
}
