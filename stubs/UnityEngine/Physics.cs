// Stands in for the Unity engine (UnityEngine.dll): colliders, Rigidbody and raycasts (no forces).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual Bounds WorldBounds() => BoxBounds(transform, Vector3.zero, Vector3.one);

		// The axis-aligned box around a local box put through the transform (position, rotation, scale).
		internal static Bounds BoxBounds(Transform t, Vector3 center, Vector3 size)
		{
			var corners = new Bounds(center, size).Corners();
			for (int i = 0; i < corners.Length; i++) corners[i] = t.TransformPoint(corners[i]);
			return Bounds.Around(corners);
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
		internal override Bounds WorldBounds() => BoxBounds(transform, center, size);
	}

	public sealed class Rigidbody : Component { }

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		// The nearest enabled collider on an active object that the ray enters within maxDistance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			float best = float.MaxValue;
			foreach (var g in Engine.scene)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				foreach (var c in g.components)
				{
					if (!(c is Collider col) || !col.enabled) continue;
					Bounds b = col.WorldBounds();
					float t = Enter(ray, b.min, b.max);
					if (t >= 0 && t <= maxDistance && t < best)
					{
						best = t;
						hit = new RaycastHit { collider = col };
					}
				}
			}
			return hit.collider != null;
		}

		// Slab test: the distance at which the ray enters the box, -1 when it misses or starts inside.
		static float Enter(Ray r, Vector3 lo, Vector3 hi)
		{
			double tmin = double.NegativeInfinity, tmax = double.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] a = { lo.x, lo.y, lo.z }, b = { hi.x, hi.y, hi.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9)
				{
					if (o[i] < a[i] || o[i] > b[i]) return -1;
					continue;
				}
				double t1 = (a[i] - o[i]) / d[i], t2 = (b[i] - o[i]) / d[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			return tmax >= tmin && tmin >= 0 ? (float)tmin : -1;
		}
	}
}
