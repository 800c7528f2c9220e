// Stand-in for HOTween's plug-ins (ABSTweenPlugin, PlugVector3Path, PathType): how a field goes from its start value
// to the end: straight (float, int, Vector3, Color, Color32, string) or along a path of points.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum PathType { Linear, Curved, CatmullRom }
}

namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin
	{
		internal abstract void Init(object start, Type type);
		internal abstract object Eval(float t);
	}

	// A straight tween from the start value to an end value.
	sealed class PlugValue : ABSTweenPlugin
	{
		object start, end;
		internal PlugValue(object end) { this.end = end; }
		internal override void Init(object start, Type type)
		{
			this.start = start;
			if (end != null && !type.IsInstanceOfType(end) && end is IConvertible) end = Convert.ChangeType(end, type);
		}
		internal override object Eval(float t)
		{
			switch (start)
			{
				case float a: return Mathf.LerpUnclamped(a, (float)end, t);
				case int a: return Mathf.RoundToInt(Mathf.LerpUnclamped(a, (int)end, t));
				case Vector3 a: return Vector3.LerpUnclamped(a, (Vector3)end, t);
				case Color a: return Color.Lerp(a, (Color)end, t);
				case Color32 a: return (Color32)Color.Lerp(a, (Color32)end, t);
				case string a: { string b = (string)end ?? ""; int n = (int)Math.Round(b.Length * Mathf.Clamp01(t)); return b.Substring(0, n) + (a.Length > n ? a.Substring(n) : ""); }
				default: return t >= 1f ? end : start;
			}
		}
	}
}

namespace Holoville.HOTween.Plugins
{
	using Holoville.HOTween.Plugins.Core;

	// Moves a Vector3 along the points from where it is (the start is added unless the path begins there),
	// straight between points or on a Catmull-Rom curve through them, at an even pace along the path.
	public class PlugVector3Path : ABSTweenPlugin
	{
		readonly Vector3[] path;
		readonly PathType pathType;
		Vector3[] pts;
		float[] dist;

		public PlugVector3Path(Vector3[] p_path, PathType p_type) { path = p_path; pathType = p_type; }

		internal override void Init(object start, Type type)
		{
			List<Vector3> l = new List<Vector3>(path);
			Vector3 s = (Vector3)start;
			if (l.Count == 0 || l[0] != s) l.Insert(0, s);
			pts = l.ToArray();
			dist = new float[pts.Length];
			for (int i = 1; i < pts.Length; i++) dist[i] = dist[i - 1] + Vector3.Distance(pts[i - 1], pts[i]);
		}

		internal override object Eval(float t)
		{
			int n = pts.Length;
			if (n == 1) return pts[0];
			float total = dist[n - 1], d = t * total;
			int i = 1;
			while (i < n - 1 && dist[i] < d) i++;
			float seg = dist[i] - dist[i - 1];
			float u = total <= 0f ? t : seg <= 0f ? 1f : (d - dist[i - 1]) / seg;
			if (pathType == PathType.Linear) return Vector3.LerpUnclamped(pts[i - 1], pts[i], u);
			Vector3 p0 = pts[Math.Max(i - 2, 0)], p1 = pts[i - 1], p2 = pts[i], p3 = pts[Math.Min(i + 1, n - 1)];
			return new Vector3(Cr(p0.x, p1.x, p2.x, p3.x, u), Cr(p0.y, p1.y, p2.y, p3.y, u), Cr(p0.z, p1.z, p2.z, p3.z, u));
		}

		static float Cr(float a, float b, float c, float d, float u)
		{
			return 0.5f * (2f * b + (c - a) * u + (2f * a - 5f * b + 4f * c - d) * u * u + (3f * b - a - 3f * c + d) * u * u * u);
		}
	}
}
