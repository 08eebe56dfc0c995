/*
 * Serializable ApiResponse subclass wrapping an array of MaterialPurityRank entries.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class MaterialPurityRankList : ApiResponse
	{
		public MaterialPurityRank[] material_purity_ranks;
	}
}
