/*
 * Serializable ApiResponse subclass with a name and the ranked weapons.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class VoteRanking : ApiResponse
	{
		public string name;

		public VoteRankingWeapon[] vote_ranking_weapons;
	}
}
