// Stand-in for the engine's 2D and 3D ray tests (UnityEngine): no simulation, only colliders with
// world bounds, and ray tests that report every active collider whose bounds hold the point.
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public abstract Bounds bounds { get; }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 offset = Vector2.zero;
		public Vector2 size = Vector2.one;

		public override Bounds bounds
		{
			get { return Collider.Box(transform, offset, new Vector3(size.x, size.y, 0)); }
		}

		/// <summary>
		/// A box added beside a sprite takes the sprite's size, as the engine does.
		/// </summary>
		internal override void OnAdded()
		{
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (r != null && r.sprite != null)
			{
				size = r.sprite.bounds.size;
				offset = r.sprite.bounds.center;
			}
		}
	}

	/// <summary>
	/// Takes the bounds of its object's sprite.
	/// </summary>
	public sealed class PolygonCollider2D : Collider2D
	{
		public override Bounds bounds
		{
			get
			{
				SpriteRenderer r = GetComponent<SpriteRenderer>();
				return r != null ? r.bounds : new Bounds(transform.position, Vector3.zero);
			}
		}
	}

	public class Collider : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>
		/// The world bounds of a box of that centre offset and size on the transform.
		/// </summary>
		internal static Bounds Box(Transform t, Vector3 offset, Vector3 size)
		{
			Vector3 s = t.lossyScale;
			Vector3 scaled = Vector3.Scale(size, s);
			return new Bounds(t.position + Vector3.Scale(offset, s), new Vector3(System.Math.Abs(scaled.x), System.Math.Abs(scaled.y), System.Math.Abs(scaled.z)));
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return Box(transform, center, size); }
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public float distance { get; internal set; }
	}

	public static class Physics2D
	{
		/// <summary>
		/// Every active collider whose bounds hold the origin, nearest (smallest z) first.
		/// </summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			return HitsAt(origin);
		}

		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance)
		{
			return HitsAt(ray.origin);
		}

		static RaycastHit2D[] HitsAt(Vector3 point)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (Component c in Engine.AllColliders())
			{
				Collider2D c2 = c as Collider2D;
				if (c2 != null && c2.bounds.Contains2D(point)) found.Add(c2);
			}
			found.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
			RaycastHit2D[] hits = new RaycastHit2D[found.Count];
			for (int i = 0; i < hits.Length; i++) hits[i] = new RaycastHit2D { collider = found[i] };
			return hits;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest 3D collider along a forward ray within maxDistance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			bool any = false;
			foreach (Component c in Engine.AllColliders())
			{
				Collider c3 = c as Collider;
				if (c3 == null) continue;
				Bounds b = c3.bounds;
				float d = b.min.z - ray.origin.z;
				if (d < 0) d = 0;
				if (b.Contains2D(ray.origin) && b.max.z >= ray.origin.z && d <= maxDistance && (!any || d < hitInfo.distance))
				{
					hitInfo = new RaycastHit { collider = c3, distance = d };
					any = true;
				}
			}
			return any;
		}
	}
}
