/*
 * Base class for API responses, carrying error message, type and reason plus notices; the result
 * classes here inherit from it.
 */
using System;

namespace Model
{
	[Serializable]
	public class ApiResponse
	{
		public string error_message;
		public string error_type;
		public string error_reason;
		public Notice[] notices;
	}
}
