using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssetLoad
{
	/// <summary>
	/// The older way to use a loader, kept for Asset.WeaponLoader and Asset.JobLoader: one asset,
	/// named by resourcePath, is taken from the subclass's bundle.
	/// </summary>
	public abstract partial class PartsLoader
	{
		/// <summary>旧API: name of the asset to load.</summary>
		public string resourcePath;

		/// <summary>
		/// After LoadStep, the bundle and the kind of what was found: "npc-8:atlas" or
		/// "npc-8:texture"; null before.
		/// </summary>
		public string filename { get; private set; }

		/// <summary>What LoadStep loaded.</summary>
		public ResourceLoader resourceLoader { get; private set; }

		/// <summary>0 while the bundle opens, 1 once it is open (see Begin).</summary>
		public int Phase { get; private set; }

		/// <summary>Set when opening the bundle failed.</summary>
		public Exception Exception { get; private set; }

		/// <summary>
		/// Starts opening the bundle at once, with resourcePath set to name; Phase turns 1 when
		/// the bundle is open.
		/// </summary>
		protected void Begin(string name)
		{
			resourcePath = name;
			Phase = 0;
			try
			{
				Nordatro.AssetController.Open(FileName, delegate () { Phase = 1; });
			}
			catch (Exception ex)
			{
				Exception = ex;
				Phase = 1;
			}
		}

		/// <summary>
		/// Opens the bundle and loads resourcePath from it, as an atlas when the bundle holds one
		/// by that name, else as a texture.
		/// </summary>
		public IEnumerator LoadStep(bool async)
		{
			resourceLoader = new ResourceLoader();

			var open = LoadBundle();
			while (open.MoveNext()) yield return null;

			SmoothMoves.TextureAtlas atlas = null;
			Texture2D texture = null;
			if (async)
			{
				var loadAtlas = LoadAtlasAsync(resourcePath);
				while (loadAtlas.MoveNext()) yield return null;
				atlas = loadAtlas.Current;
				if (atlas == null)
				{
					var loadTexture = LoadTextureAsync(resourcePath);
					while (loadTexture.MoveNext()) yield return null;
					texture = loadTexture.Current;
				}
			}
			else
			{
				atlas = LoadAtlas(resourcePath);
				if (atlas == null) texture = LoadTexture(resourcePath);
			}

			if (atlas != null)
			{
				resourceLoader.Add(atlas);
				filename = FileName + ":atlas";
			}
			else
			{
				if (texture != null) resourceLoader.Add(texture);
				filename = FileName + ":texture";
			}
		}

		/// <summary>
		/// resourcePath as a texture: nulls while it loads, then the texture (null if missing).
		/// </summary>
		public IEnumerator<Texture2D> GetTextureEnumerator()
		{
			return LoadTextureAsync(resourcePath);
		}

		/// <summary>
		/// resourcePath as a SmoothMoves atlas, in the same way; the id is the one the loader was
		/// made with.
		/// </summary>
		public IEnumerator<SmoothMoves.TextureAtlas> GetSmoothMoveEnumerator(int id)
		{
			return LoadAtlasAsync(resourcePath);
		}

		/// <summary>サブアセットの読込 非同期: nulls while loading, then the array once.</summary>
		public IEnumerator<T[]> LoadSubAssetAsync<T>(string name) where T : UnityEngine.Object
		{
			T[] data = null;
			bool isLoad = true;
			Nordatro.AssetController.LoadAsyncSubAsset<T>(FileName, name, delegate (T[] obj)
			{
				data = obj;
				isLoad = false;
			});

			while (isLoad)
			{
				yield return null;
			}

			yield return data;
		}

		/// <summary>The first sub-asset of type T under the named asset, or null.</summary>
		public T FindSubAsset<T>(string name) where T : UnityEngine.Object
		{
			var assets = LoadSubAsset<T>(name);
			return assets != null && 0 < assets.Length ? assets[0] : null;
		}

		public IEnumerator<T> FindSubAssetAsync<T>(string name) where T : UnityEngine.Object
		{
			var load = LoadSubAssetAsync<T>(name);
			while (load.MoveNext())
			{
				yield return null;
			}
			var assets = load.Current;
			yield return assets != null && 0 < assets.Length ? assets[0] : null;
		}

		/// <summary>
		/// The assets that LoadStep loaded.
		/// </summary>
		public class ResourceLoader
		{
			private List<UnityEngine.Object> assets = new List<UnityEngine.Object>();

			internal void Add(UnityEngine.Object asset)
			{
				assets.Add(asset);
			}

			public List<T> assetList<T>() where T : UnityEngine.Object
			{
				return assets.OfType<T>().ToList();
			}
		}
	}
}
