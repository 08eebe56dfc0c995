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

		/// <summary>
		/// The materia of each growth entry, by index.
		/// </summary>
		public int[] material_ids;
	}
}
