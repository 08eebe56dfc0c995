/*
 * Holds a heart flag and a message for a friend's assist, both set once in the constructor.
 */
using UnityEngine;

namespace BattleEngine
{
	public class FriendAssist
	{
		public FriendAssist ( bool isHeart, string message )
		{
			IsHeart = isHeart;
			Message = message;
		}

		public bool     IsHeart				{ get; private set; }
		public string   Message				{ get; private set; }
	}
}
