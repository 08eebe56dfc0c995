/*
 * Serializable record of a rank, a weapon id, a vote count and an image path.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class VoteRankingWeapon
	{
		public int rank;

		public int weapon_id;

		public int vote_count;

		public string image_path;
	}
}
