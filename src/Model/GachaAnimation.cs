using System;

namespace Model
{
	/// <summary>
	/// Serializable gacha animation choice: two animation ids and a background id.
	/// </summary>
	[Serializable]
	public class GachaAnimation
	{
		public int animation1;
		public int animation2;
		public int background_id;
	}
}
