/*
 * Serializable ApiResponse subclass wrapping an array of Information entries.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class InformationList : ApiResponse
	{
		public Information[] information;
	}
}
