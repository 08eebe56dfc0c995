/*
 * Memoises number-to-string conversions in one static dictionary keyed by long, so repeated values
 * reuse the same string instance.
 */
using System.Collections.Generic;

namespace BattleEngine
{
	public static class StringCash
	{
		private static readonly Dictionary<long, string> cash = new Dictionary<long, string>();

		/// <summary>
		/// Widens to long first, so int 5 and long 5 share one cache entry.
		/// </summary>
		public static string ToStringCash(this int value)
		{
			return ((long)value).ToStringCash();
		}

		public static string ToStringCash(this long value)
		{
			if (!StringCash.cash.ContainsKey(value))
			{
				StringCash.cash[value] = value.ToString();
			}
			return StringCash.cash[value];
		}
	}
}
