using UnityEngine;

namespace PrimitiveUI {
	/// <summary>
	/// Used by Primitive when deciding how to draw a shape.
	/// </summary>
	public class StrokeStyle {
		public Color color;

		/// <summary>
		/// Thickness of the border.
		/// </summary>
		public float thickness;

		/// <summary>
		/// How the thickness of the border should be determined.
		/// </summary>
		public StrokeScaleMode scaleMode;

		private static StrokeStyle defaultStrokeStyleInstance;
		public StrokeStyle(Color color, float thickness, StrokeScaleMode scaleMode) {
			this.color = color;
			this.thickness = thickness;
			this.scaleMode = scaleMode;
		}
		/// <summary>
		/// Created on first read and then shared. Its fields are public, so changing them alters
		/// the default for every later caller.
		/// </summary>
		public static StrokeStyle defaultStrokeStyle {
			get {
				if (defaultStrokeStyleInstance == null) {
					defaultStrokeStyleInstance = new StrokeStyle(Color.white, 0.04f, StrokeScaleMode.Relative);
				}
				return defaultStrokeStyleInstance;
			}
		}
	}
}
