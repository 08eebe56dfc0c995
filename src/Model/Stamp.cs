/*
 * Serializable pair of a stamp id and a texture id.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class Stamp
	{
		public int id;

		public int texture_id;
	}
}
