/*
 * Loads a present's background; one id picks both the bundle ("present-bg-" + id) and the texture
 * inside it ("background_" + id), read at once or through an enumerator.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	/// <summary>
	/// プレプレゼント: 背景のロード
	/// </summary>
	public class PresentBGParts : PartsLoader
	{
		private string assetId;

		public PresentBGParts(int id)
		{
			assetId = id.ToString();
		}

		public override string FileName
		{
			get { return "present-bg-" + assetId; }
		}

		public Texture2D LoadBGTexture()
		{
			return LoadTexture("background_" + assetId);
		}

		/// <summary>
		/// Same texture as LoadBGTexture, fetched step by step through the enumerator.
		/// </summary>
		public IEnumerator<Texture2D> LoadBGTextureAsync()
		{
			return LoadTextureAsync("background_" + assetId);
		}
	}
}
