/*
 * Serializable ApiResponse subclass with a single present flag.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class UserAccountStatus : ApiResponse
	{
		public bool present;
	}
}
