/*
 * Serializable pair of a voice asset id and a voice id.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class LoginResult_Voice
	{
		public int voice_asset_id;

		public int voice_id;
	}
}
