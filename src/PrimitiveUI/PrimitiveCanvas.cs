using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PrimitiveUI
{
	/// <summary>
	/// A UI graphic that draws the shapes asked of it since the last Clear. Positions are given in
	/// units of the graphic's rect: (0, 0) is its lower left corner, (1, 1) its upper right.
	/// </summary>
	public class PrimitiveCanvas : MaskableGraphic
	{
		/// <summary>
		/// Triangles of every shape drawn, three vertices each, in rect units.
		/// </summary>
		private readonly List<UIVertex> shapes = new List<UIVertex>();

		/// <summary>
		/// Removes every shape.
		/// </summary>
		public void Clear()
		{
			shapes.Clear();
			SetVerticesDirty();
		}

		/// <summary>
		/// Fills the polygon whose i-th corner lies radii[i] from center, the corners going clockwise
		/// from straight up at equal angles. Five radii of 0.5 around (0.5, 0.5) give a regular
		/// pentagon touching the rect's edges.
		/// </summary>
		public void DrawIrregularSolid(Vector2 center, float[] radii, Color color)
		{
			int count = radii.Length;
			if (count < 3) return;

			var step = 2f * Mathf.PI / count;
			var corners = new Vector2[count];
			for (int i = 0; i < count; i++)
			{
				var angle = 0.5f * Mathf.PI - step * i;
				corners[i] = center + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radii[i];
			}

			for (int i = 0; i < count; i++)
			{
				AddVertex(center, color);
				AddVertex(corners[i], color);
				AddVertex(corners[(i + 1) % count], color);
			}
			SetVerticesDirty();
		}

		private void AddVertex(Vector2 point, Color color)
		{
			var v = UIVertex.simpleVert;
			v.position = new Vector3(point.x, point.y);
			v.color = color;
			v.uv0 = point;
			shapes.Add(v);
		}

		/// <summary>
		/// Each triangle is written as a quad with its last corner twice, the rect units scaled to the
		/// graphic's rect.
		/// </summary>
		protected override void OnFillVBO(List<UIVertex> vbo)
		{
			Rect r = GetPixelAdjustedRect();
			for (int i = 0; i + 2 < shapes.Count; i += 3)
			{
				for (int k = 0; k < 4; k++)
				{
					var v = shapes[i + (k < 3 ? k : 2)];
					v.position = new Vector3(r.xMin + v.position.x * r.width, r.yMin + v.position.y * r.height);
					vbo.Add(v);
				}
			}
		}
	}
}
