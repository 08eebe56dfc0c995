/*
 * Serializable name and value pair; both fields are strings.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class EventScore
	{
		public string name;

		public string value;
	}
}
