/*
 * Serializable champion entry with user, weapon, job, title, score and daily attack win and lose
 * counts, plus ChampionList, an ApiResponse with an array of champions.
 */
using System;

namespace Model
{
	[Serializable]
	public class Champion
	{
		public int user_id;
		public string name;
		public int weapon_id;
		public int job_id;
		public string title_name;
		public int tallied_time;
		public int sequence;
		/// <summary>
		/// score is a long, while the counts and ids are ints.
		/// </summary>
		public long score;
		public int daily_attack_win_count;
		public int daily_attack_lose_count;
	}

	[Serializable]
	public class ChampionList : ApiResponse
	{
		public Champion[] champions;
	}
}
