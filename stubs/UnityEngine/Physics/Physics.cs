// Part of the stand-in for the Unity engine (stubs/UnityEngine): not the engine, but own code written from
// the project's callers. 2D colliders and the circle cast against them, and rigid bodies that only hold their
// values; no rigid body is simulated.

namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Vector2 centroid { get; set; }
		public Vector2 point { get; set; }
		public Vector2 normal { get; set; }
		public Collider2D collider { get; internal set; }
		public Transform transform => collider != null ? collider.transform : null;
	}

	public class Collider2D : Behaviour
	{
		/// <summary>
		/// Always zero in this stub, unlike Unity, where the offset can be set.
		/// </summary>
		public Vector2 offset { get; }

		// The offset, in the world (moved, scaled and turned with the transform).
		internal Vector2 WorldCenter() => transform.TransformPoint(offset);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;
	}

	public class CircleCollider2D : Collider2D
	{
		/// <summary>
		/// Fixed at Unity's default of 0.5; Unity also lets the radius be set.
		/// </summary>
		public float radius { get; } = 0.5f;
	}

	public static class Physics2D
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		static readonly Vector2 defaultGravity = new Vector2(0f, -9.81f);

		/// <summary>
		/// Fixed at Unity's default; Unity also lets gravity be set.
		/// </summary>
		public static Vector2 gravity { get => defaultGravity; }

		public static bool queriesStartInColliders { get; set; } = true;

		internal static void ResetStatics() => queriesStartInColliders = true;

		// Sweeps a circle from origin along direction, up to distance, and gives the nearest hit among the enabled
		// box and circle colliders on active objects whose layer is in layerMask. A collider the circle overlaps
		// at its start is hit at distance 0, with the normal against the direction (none when queriesStartInColliders
		// is false).
		public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction,
			float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			float maxDistance = Mathf.Max(0f, distance);
			Vector2 dir = direction.sqrMagnitude > 1e-12f ? direction.normalized : Vector2.zero;
			RaycastHit2D best = default;
			float bestT = float.PositiveInfinity;
			foreach (var col in Object.FindObjectsOfType<Collider2D>())
			{
				if ((layerMask & (1 << col.gameObject.layer)) == 0) continue;
				if (!Cast(col, origin, radius, dir, maxDistance, out float t, out Vector2 normal, out Vector2 point)) continue;
				if (t >= bestT) continue;
				bestT = t;
				best = new RaycastHit2D
				{
					collider = col,
					centroid = origin + dir * t,
					normal = normal,
					point = point,
				};
			}
			return best;
		}

		static bool Cast(Collider2D col, Vector2 origin, float r, Vector2 dir, float maxDistance, out float t, out Vector2 normal, out Vector2 point)
		{
			Vector3 scale = col.transform.lossyScale;
			Vector2 center = col.WorldCenter();
			if (col is CircleCollider2D circle)
				return CastCircle(center, circle.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)), origin, r, dir, maxDistance, out t, out normal, out point);
			if (col is BoxCollider2D box)
			{
				Vector2 axisX = col.transform.rotation * Vector3.right;
				axisX = axisX.sqrMagnitude > 1e-12f ? axisX.normalized : Vector2.right;
				var half = new Vector2(box.size.x * Mathf.Abs(scale.x), box.size.y * Mathf.Abs(scale.y)) * 0.5f;
				return CastBox(center, axisX, half, origin, r, dir, maxDistance, out t, out normal, out point);
			}
			t = 0f; normal = point = Vector2.zero;
			return false;
		}

		static bool CastCircle(Vector2 c, float R, Vector2 o, float r, Vector2 d, float maxDistance, out float t, out Vector2 normal, out Vector2 point)
		{
			t = 0f; normal = point = Vector2.zero;
			Vector2 m = o - c;
			float sum = R + r;
			float cc = m.sqrMagnitude - sum * sum;
			if (cc < 0f)
			{
				normal = -d;
				point = m.magnitude <= R ? o : c + m.normalized * R;
				return queriesStartInColliders;
			}
			float b = Vector2.Dot(m, d);
			if (b >= 0f) return false;
			float disc = b * b - cc;
			if (disc < 0f) return false;
			t = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
			if (t > maxDistance) return false;
			Vector2 centroid = o + d * t;
			normal = (centroid - c).normalized;
			point = c + normal * R;
			return true;
		}

		// In the box's frame: the swept circle hits the box grown by r, with rounded corners.
		static bool CastBox(Vector2 c, Vector2 axisX, Vector2 h, Vector2 o, float r, Vector2 d, float maxDistance, out float t, out Vector2 normal, out Vector2 point)
		{
			t = 0f; normal = point = Vector2.zero;
			var axisY = new Vector2(-axisX.y, axisX.x);
			Vector2 rel = o - c;
			var lo = new Vector2(Vector2.Dot(rel, axisX), Vector2.Dot(rel, axisY));
			var ld = new Vector2(Vector2.Dot(d, axisX), Vector2.Dot(d, axisY));

			var closest = new Vector2(Mathf.Clamp(lo.x, -h.x, h.x), Mathf.Clamp(lo.y, -h.y, h.y));
			if ((lo - closest).sqrMagnitude < r * r)
			{
				normal = -d;
				point = c + axisX * closest.x + axisY * closest.y;
				return queriesStartInColliders;
			}

			// The grown box's slabs.
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			int entryAxis = -1;
			for (int axis = 0; axis < 2; axis++)
			{
				float p = axis == 0 ? lo.x : lo.y, v = axis == 0 ? ld.x : ld.y, ext = (axis == 0 ? h.x : h.y) + r;
				if (Mathf.Abs(v) < 1e-12f)
				{
					if (Mathf.Abs(p) > ext) return false;
					continue;
				}
				float t1 = (-ext - p) / v, t2 = (ext - p) / v;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tMin) { tMin = t1; entryAxis = axis; }
				if (t2 < tMax) tMax = t2;
			}
			if (tMin > tMax || tMax <= 0f) return false;
			float tEntry = Mathf.Max(0f, tMin);
			if (tEntry > maxDistance) return false;

			Vector2 at = lo + ld * tEntry;
			bool outX = Mathf.Abs(at.x) > h.x, outY = Mathf.Abs(at.y) > h.y;
			Vector2 localNormal;
			float hitT;
			if (outX && outY)
			{
				// A corner: the circle of radius r around it.
				var corner = new Vector2(Mathf.Sign(at.x) * h.x, Mathf.Sign(at.y) * h.y);
				Vector2 m = lo - corner;
				float b = Vector2.Dot(m, ld);
				if (b >= 0f) return false;
				float cc = m.sqrMagnitude - r * r;
				float disc = b * b - cc;
				if (disc < 0f) return false;
				hitT = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
				if (hitT > maxDistance) return false;
				localNormal = (lo + ld * hitT - corner).normalized;
			}
			else
			{
				if (entryAxis < 0) return false;
				hitT = tEntry;
				localNormal = entryAxis == 0 ? new Vector2(Mathf.Sign(at.x), 0f) : new Vector2(0f, Mathf.Sign(at.y));
				if (Vector2.Dot(localNormal, ld) >= 0f) return false;
			}
			t = hitT;
			normal = axisX * localNormal.x + axisY * localNormal.y;
			point = o + d * t - normal * r;
			return true;
		}
	}

	// Holds its values; setting position or rotation moves the transform. Nothing is simulated.
	public class Rigidbody : Component
	{
		public Vector3 position { set => transform.position = value; }
		public Quaternion rotation { set => transform.rotation = value; }
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
	}

	// Holds its velocity. Nothing is simulated.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
	}
}
