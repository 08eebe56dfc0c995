/*
 * Serializable ApiResponse subclass that adds no fields of its own.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class RenameUserDeckPatternResult : ApiResponse
	{
	}
}
