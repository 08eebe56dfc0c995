using System;

namespace Model
{
	/// <summary>
	/// Serializable payload holding only an error message.
	/// </summary>
	[Serializable]
	public class HttpError

	{
		public string error_message;
	}
}
