/*
 * Loads a battle girl's waist-shot images from the "waist-shot-" + id bundle. A name listed in
 * BytesAsset, here only "girl", is read as a text asset and turned into a texture; the texture is
 * kept and the text asset unloaded. Any other name goes through the base texture loader. The
 * direct and enumerator paths split the same way.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssetLoad
{
	/// <summary>
	/// バトルの女の子ファイル
	/// </summary>
	public class WaistShot : PartsLoader
	{
		public const string Girl = "girl";
		private string assetId;

		public WaistShot(int id)
		{
			assetId = id.ToString();
		}

		/// <summary>
		/// Names matched exactly by IsBinary; a listed name is read as bytes, not as a texture.
		/// </summary>
		public static string[] BytesAsset = new string[]
		{
			Girl
		};

		public override string FileName
		{
			get { return "waist-shot-" + assetId; }
		}

		/// <summary>
		/// バイナリかをチェック
		/// </summary>
		public static bool IsBinary(string name)
		{
			return BytesAsset.AnyData(file => file == name);
		}

		/// <summary>
		/// テクスチャをロード
		/// </summary>
		public override Texture2D LoadTexture(string name)
		{
			// Direct loads always drop the Read/Write copy; call LoadReadableTexture with false to
			// keep the pixels readable.
			return LoadReadableTexture(name, true);
		}

		/// <summary>
		/// テクスチャをロード
		/// </summary>
		/// <param name="makeNoLongerReadable">trueでRead/Writeを開放</param>
		public Texture2D LoadReadableTexture(string name, bool makeNoLongerReadable)
		{
			Texture2D texture = null;
			if (IsBinary(name))
			{
				TextAsset asset = LoadText(name);
				// A missing text asset leaves the result null.
				if (asset != null)
				{
					texture = asset.CreateTexture(name, makeNoLongerReadable);
					// The texture is built before the text asset is unloaded, so the bytes are
					// still there when CreateTexture reads them.
					Resources.UnloadAsset(asset);
				}
			}
			else
			{
				texture = base.LoadTexture(name);
			}
			return texture;
		}

		/// <summary>
		/// テクスチャをロード
		/// </summary>
		public override IEnumerator<Texture2D> LoadTextureAsync(string name)
		{
			Texture2D texture = null;
			if (IsBinary(name))
			{
				var load = LoadTextAsync(name);
				// While the text loads, each step yields null, so a caller sees the texture only
				// at the last step.
				while (load.MoveNext())
				{
					yield return texture;
				}
				if (load.Current != null)
				{
					// The enumerator path always passes true, so it never returns a readable
					// texture.
					texture = load.Current.CreateTexture(name, true);
					Resources.UnloadAsset(load.Current);
				}
			}
			else
			{
				var load = base.LoadTextureAsync(name);
				while (load.MoveNext())
				{
					yield return texture;
				}
				texture = load.Current;
			}
			// Last step: the texture, or null when the binary asset was missing.
			yield return texture;
		}

	}
}
