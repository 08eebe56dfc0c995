/*
 * Serializable ApiResponse subclass with the pattern count limit, the unlock diamond cost and the
 * patterns.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class UserDeckPatternList : ApiResponse
	{
		public int max_user_deck_pattern_count;

		public int user_deck_pattern_unlock_diamond_cost;

		public UserDeckPattern[] user_deck_patterns;
	}
}
