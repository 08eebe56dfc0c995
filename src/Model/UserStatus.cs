/*
 * Serializable ApiResponse subclass with an active flag and an integer accessed_time.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class UserStatus : ApiResponse
	{
		public bool active;

		public int accessed_time;
	}
}
