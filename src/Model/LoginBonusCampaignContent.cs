/*
 * Serializable record of a day number and a double-valued x and y.
 */
using System;

namespace Model
{
	
	[Serializable]
	public class LoginBonusCampaignContent
	{
		public int day;

		public double x;

		public double y;
	}
}
