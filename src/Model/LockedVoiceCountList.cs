/*
 * Serializable ApiResponse subclass wrapping an array of LockedVoiceCount entries.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class LockedVoiceCountList : ApiResponse
	{
		public LockedVoiceCount[] locked_voice_counts;
	}
}
