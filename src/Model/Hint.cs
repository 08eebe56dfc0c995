using System;

namespace Model
{
	/// <summary>
	/// Serializable hints with title, body and a character and face id, plus a list response.
	/// </summary>
	[Serializable]
	public class Hint
	{
		public string title;
		public string body;
		public string ridy_character_id;
		public int ridy_face_id;
	}

	[Serializable]
	public class HintList : ApiResponse
	{
		public Hint[] hints;
	}
}
