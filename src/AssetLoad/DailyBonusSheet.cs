/*
 * Loads the "sheet_loginbonus" material from a daily bonus file chosen by id; for example, id 3
 * reads "daily-bonus-3".
 */
using Nordatro;
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	public class DailyBonusSheet : PartsLoader
	{
		
		private string assetId;

		public DailyBonusSheet(int id)
		{
			this.assetId = id.ToString();
		}

		public override string FileName
		{
			get
			{
				return "daily-bonus-" + this.assetId;
			}
		}

		public IEnumerator<UnityEngine.Material> LoadSheet()
		{
			return this.LoadYCgACoAsync("sheet_loginbonus");
		}
	}
}
