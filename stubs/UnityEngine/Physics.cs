// Stand-in for Unity's physics queries: Physics.Raycast/RaycastAll against BoxColliders (box in the collider's local
// space, world transform with scale), Physics2D.OverlapPoint/OverlapPointAll against PolygonCollider2D and
// BoxCollider2D (shapes in local space). Only enabled colliders on live objects whose layer is in the mask count.
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine {
public class Collider : Behaviour {
	public bool isTrigger;
	internal virtual bool Raycast(Ray ray, float max, out float dist) { dist = 0; return false; }
}
public class BoxCollider : Collider {
	public Vector3 center, size = Vector3.one;
	// slab test in local space; the ray parameter is the same in world space because the map is affine
	internal override bool Raycast(Ray ray, float max, out float dist) {
		var o = transform.InverseTransformPoint(ray.origin); var d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
		float t0 = 0, t1 = max; dist = 0;
		for (int i = 0; i < 3; i++) {
			float lo = center[i] - Mathf.Abs(size[i]) / 2, hi = center[i] + Mathf.Abs(size[i]) / 2;
			if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < lo || o[i] > hi) return false; continue; }
			float a = (lo - o[i]) / d[i], b = (hi - o[i]) / d[i];
			if (a > b) { var s = a; a = b; b = s; }
			t0 = Mathf.Max(t0, a); t1 = Mathf.Min(t1, b);
			if (t0 > t1) return false;
		}
		if (t0 <= 0) return false; // the ray starts inside: no hit, as in Unity
		dist = t0; return true;
	}
}
public class Rigidbody2D : Component { }
public struct RaycastHit {
	public Vector3 point; public float distance; public Collider collider;
	public Transform transform => collider?.transform;
}
public static class Physics {
	const int DefaultRaycastLayers = -5;
	public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
		var all = RaycastAll(ray, maxDistance, layerMask);
		hit = all.Length > 0 ? all[0] : default;
		return all.Length > 0;
	}
	// nearest first
	public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
		var r = new List<RaycastHit>();
		foreach (var c in Object.FindObjectsOfType<Collider>())
			if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, maxDistance, out var d))
				r.Add(new RaycastHit { point = ray.GetPoint(d), distance = d, collider = c });
		return r.OrderBy(h => h.distance).ToArray();
	}
}
public class Collider2D : Behaviour {
	public bool isTrigger;
	public Vector2 offset;
	public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
	public bool OverlapPoint(Vector2 point) { var l = transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z)); return Contains(new Vector2(l.x, l.y) - offset); }
	internal virtual bool Contains(Vector2 local) => false;
}
public class BoxCollider2D : Collider2D {
	public Vector2 size = Vector2.one;
	internal override bool Contains(Vector2 p) => Mathf.Abs(p.x) <= Mathf.Abs(size.x) / 2 && Mathf.Abs(p.y) <= Mathf.Abs(size.y) / 2;
}
public class PolygonCollider2D : Collider2D {
	List<Vector2[]> paths = new List<Vector2[]> { new[] { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) } };
	public int pathCount { get => paths.Count; set { while (paths.Count < value) paths.Add(new Vector2[0]); if (paths.Count > value) paths.RemoveRange(value, paths.Count - value); } }
	public Vector2[] GetPath(int index) => (Vector2[])paths[index].Clone();
	public void SetPath(int index, Vector2[] points) { if (index >= paths.Count) pathCount = index + 1; paths[index] = (Vector2[])(points ?? new Vector2[0]).Clone(); }
	// even-odd rule over all paths (so inner paths are holes)
	internal override bool Contains(Vector2 p) {
		bool inside = false;
		foreach (var path in paths)
			for (int i = 0, j = path.Length - 1; i < path.Length; j = i++)
				if ((path[i].y > p.y) != (path[j].y > p.y) && p.x < (path[j].x - path[i].x) * (p.y - path[i].y) / (path[j].y - path[i].y) + path[i].x) inside = !inside;
		return inside;
	}
}
public static class Physics2D {
	const int DefaultRaycastLayers = -5;
	// sorted by the collider's z, lowest first (OverlapPoint gives the first)
	public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers) =>
		Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(point))
			.OrderBy(c => c.transform.position.z).ToArray();
	public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) => OverlapPointAll(point, layerMask).FirstOrDefault();
}
}
