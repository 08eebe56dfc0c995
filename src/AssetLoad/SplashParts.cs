/*
 * Names a splash screen's bundle by id ("splash-screen-3" for id 3) and reads its "splash_screen"
 * asset as a Material.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	/// <summary>
	/// スプラッシュパーツ
	/// </summary>
	public class SplashParts : PartsLoader
	{
		private string assetId;

		public SplashParts(int id)
		{
			assetId = id.ToString();
		}

		public override string FileName
		{
			get { return "splash-screen-" + assetId; }
		}

		/// <summary>
		/// 背景を読み込む
		/// </summary>
		public IEnumerator<Material> LoadSplashAsync()
		{
			// The asset name is the same in every splash bundle; only the bundle changes with the
			// id.
			return LoadYCgACoAsync("splash_screen");
		}
	}
}
