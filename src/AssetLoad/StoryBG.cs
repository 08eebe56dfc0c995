/*
 * Names a story background bundle by id ("story-bg-" + id) and reads its fixed "background" asset
 * as a Material.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	/// <summary>
	/// ストーリーの背景分類
	/// </summary>
	public class StoryBG : PartsLoader
	{
		private string assetId;

		public StoryBG(int id)
		{
			assetId = id.ToString();
		}

		public override string FileName
		{
			get { return "story-bg-" + assetId; }
		}

		public IEnumerator<Material> LoadBackgroundAsync()
		{
			return LoadYCgACoAsync("background");
		}
	}
}
