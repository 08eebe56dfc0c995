// Stands in for BestHTTP's HTTPManager: the global settings the game sets; connections are left to HttpClient.
using System;

namespace BestHTTP
{
	public static class HTTPManager
	{
		public static byte MaxConnectionPerServer { get; set; } = 4;
		public static TimeSpan MaxConnectionIdleTime { get; set; } = TimeSpan.FromSeconds(20);
		public static bool UseAlternateSSLDefaultValue { get; set; }
	}
}
