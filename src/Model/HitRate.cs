using System;

namespace Model
{
	/// <summary>
	/// Serializable hit or evade rate entry pairing an int rank with a double rate.
	/// </summary>
	[Serializable]
	public class HitRate
	{
		public int rank;
		public double rate;
	}
}
