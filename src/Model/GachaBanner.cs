/*
 * Serializable gacha banner holding a URL.
 */
using System;

namespace Model
{
	[Serializable]
	public class GachaBanner
	{
		public string url;
	}
}
