// Replacement for the DaikonForge Tween plug-in: Spline, a smooth path through control points.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DaikonForge.Tween
{
	public class Spline
	{
		public class ControlPoint
		{
			public Vector3 Position;
			public Vector3 Tangent;
			public ControlPoint(Vector3 position, Vector3 tangent) { Position = position; Tangent = tangent; }
		}

		public List<ControlPoint> ControlPoints = new List<ControlPoint>();

		// Catmull-Rom through every control point; time runs 0..1 over the whole path.
		public Vector3 GetPosition(float time)
		{
			int n = ControlPoints.Count;
			if (n == 0) return Vector3.zero;
			if (n == 1) return ControlPoints[0].Position;
			float f = Mathf.Clamp01(time) * (n - 1);
			int i = Math.Min(n - 2, (int)f);
			return CatmullRom(P(i - 1), P(i), P(i + 1), P(i + 2), f - i);
		}

		Vector3 P(int i) { return ControlPoints[Math.Max(0, Math.Min(ControlPoints.Count - 1, i))].Position; }

		// The segment from b to c at u (0..1), a and d shaping its ends; LeanTween's splines use it too.
		internal static Vector3 CatmullRom(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float u)
		{
			float u2 = u * u, u3 = u2 * u;
			return new Vector3(CR(a.x, b.x, c.x, d.x, u, u2, u3), CR(a.y, b.y, c.y, d.y, u, u2, u3), CR(a.z, b.z, c.z, d.z, u, u2, u3));
		}

		static float CR(float a, float b, float c, float d, float u, float u2, float u3)
		{
			return 0.5f * (2f * b + (c - a) * u + (2f * a - 5f * b + 4f * c - d) * u2 + (3f * b - a - 3f * c + d) * u3);
		}
	}
}
