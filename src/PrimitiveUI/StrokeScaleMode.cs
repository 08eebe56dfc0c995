namespace PrimitiveUI
{
	/// <summary>
	/// Relative is 0, so an unset mode sizes the stroke by font size.
	/// </summary>
	public enum StrokeScaleMode
	{
		/// <summary>
		/// Size of stroke relative to font size.
		/// </summary>
		Relative,
		/// <summary>
		/// Size of stroke in pixels.
		/// </summary>
		Absolute,
	}
}
