// Stand-in for the Unity engine: box colliders, box raycasts, rigidbodies and the contacts the host sends.
namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	/// <summary>An axis-aligned box from the transform's position and scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 world = Vector3.Scale(s, size);
				return new Bounds(transform.position + Vector3.Scale(s, center), new Vector3(Mathf.Abs(world.x), Mathf.Abs(world.y), Mathf.Abs(world.z)));
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public float mass = 1f;
		public bool useGravity = true;

		/// <summary>
		/// The velocity changes at once in this stub, whereas Unity stores the force and applies it
		/// at the next physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (dt / mass); break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		/// <summary>One fixed step: gravity when useGravity, then the body moves by its velocity.</summary>
		internal void Step(float dt)
		{
			// The body passes through other colliders here, whereas Unity's physics step also
			// resolves collisions.
			if (useGravity) velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	/// <summary>What the host hands to OnCollisionEnter/Stay/Exit: the other object and the contacts.</summary>
	public class Collision
	{
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>The nearest enabled box of an active object within maxDistance; a box the ray starts inside is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			bool found = false;
			foreach (GameObject go in Runtime.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (!(c is Collider col) || !col.enabled || c.destroyed) continue;
					if (HitBox(col.bounds, origin, dir, out float distance, out Vector3 normal) && distance <= maxDistance && (!found || distance < hitInfo.distance))
					{
						found = true;
						hitInfo.distance = distance;
						hitInfo.point = origin + dir * distance;
						hitInfo.normal = normal;
						hitInfo.collider = col;
					}
				}
			}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity);
		}

		static bool HitBox(Bounds b, Vector3 o, Vector3 d, out float distance, out Vector3 normal)
		{
			distance = 0;
			normal = Vector3.zero;
			Vector3 min = b.min, max = b.max;
			float[] oa = { o.x, o.y, o.z }, da = { d.x, d.y, d.z }, mina = { min.x, min.y, min.z }, maxa = { max.x, max.y, max.z };
			bool inside = true;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (oa[i] < mina[i] || oa[i] > maxa[i]) inside = false;
				if (Mathf.Abs(da[i]) < 1e-8f)
				{
					if (oa[i] < mina[i] || oa[i] > maxa[i]) return false;
					continue;
				}
				float t1 = (mina[i] - oa[i]) / da[i], t2 = (maxa[i] - oa[i]) / da[i];
				if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
				if (t1 > enter) { enter = t1; axis = i; }
				if (t2 < exit) exit = t2;
			}
			if (inside || axis < 0 || enter > exit || enter < 0) return false;
			distance = enter;
			float[] n = new float[3];
			n[axis] = da[axis] > 0 ? -1 : 1;
			normal = new Vector3(n[0], n[1], n[2]);
			return true;
		}
	}
}
