using System;

namespace Model
{
	/// <summary>
	/// Serializable login bonus count with ruby, emerald, medal and diamond amounts.
	/// </summary>
	[Serializable]
	public class LoginBonus
	{
		public int count;
		public int ruby;
		public int emerald;
		public int medal;
		public int diamond;
	}
}
