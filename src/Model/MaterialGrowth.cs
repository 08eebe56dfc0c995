using System;

namespace Model
{
	
	/// <summary>
	/// Experience value paired with its growth entries.
	/// </summary>
	[Serializable]
	public class MaterialGrowth
	{
		public int exp;

		public ExpGrowth[] growths;
	}
}
