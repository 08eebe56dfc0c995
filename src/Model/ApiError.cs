/*
 * Serializable error payload with a user-facing message plus a debug class, a debug message and
 * backtrace lines.
 */
using System;

namespace Model
{
	[Serializable]
	public class ApiError
	{
		public string error_message;
		public string debug_error_class;
		public string debug_error_message;
		public string[] debug_backtrace;
	}
}
