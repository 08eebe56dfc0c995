using System;

namespace Model
{
	/// <summary>
	/// Serializable attack motion with an id and a name.
	/// </summary>
	[Serializable]
	public class AttackMotion
	{
		public int id;
		public string name;
	}
}
