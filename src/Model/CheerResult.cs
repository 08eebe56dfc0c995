using System;

namespace Model
{
	/// <summary>
	/// Cheer response with the dropped and total ruby, plus its own error string next to the
	/// inherited error fields.
	/// </summary>
	[Serializable]
	public class CheerResult : ApiResponse
	{
		public int drop_ruby;
		public int ruby_amount;
		public string error;
	}
}
