/*
 * Loads a present's character; one id picks both the bundle ("present-chara-" + id) and the
 * texture inside it ("chara_" + id), read at once or through an enumerator.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	/// <summary>
	/// プレプレゼント: キャラのロード
	/// </summary>
	public class PresentCharaParts : PartsLoader
	{
		private string assetId;

		public PresentCharaParts(int id)
		{
			assetId = id.ToString();
		}

		public override string FileName
		{
			get { return "present-chara-" + assetId; }
		}

		public Texture2D LoadCharaTexture()
		{
			return LoadTexture("chara_" + assetId);
		}

		/// <summary>
		/// Same texture as LoadCharaTexture, fetched step by step through the enumerator.
		/// </summary>
		public IEnumerator<Texture2D> LoadCharaTextureAsync()
		{
			return LoadTextureAsync("chara_" + assetId);
		}
	}
}
