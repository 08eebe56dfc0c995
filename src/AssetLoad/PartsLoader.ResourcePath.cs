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

	/// <summary>
	/// 素材アイコンのロード
	/// 引数は ident
	/// </summary>
	public class MateriaIconParts : PartsLoader
	{
		public const string Icon = "icon";
		private string assetId;

		public MateriaIconParts(int id)
		{
			// The id is turned into text once here; FileName is built from it as "materia-icon-"
			// plus the id, so id 12 gives "materia-icon-12".
			assetId = id.ToString();
		}

		public override string FileName
		{
			get { return "materia-icon-" + assetId; }
		}
	}

	/// <summary>
	/// 素材アイコン(大)のロード
	/// </summary>
	public class MateriaLargeParts : PartsLoader
	{
		public const string Icon = "large";
		private string assetId;

		public MateriaLargeParts(int id)
		{
			assetId = id.ToString();
		}

		public override string FileName
		{
			get { return "materia-large-" + assetId; }
		}
	}

	/// <summary>
	/// 素材画面のロード
	/// </summary>
	public class MateriaParts : PartsLoader
	{
		/// <summary>背景</summary>
		public const string Background = "bg_material_top";

		public MateriaParts()
		{
		}

		public override string FileName
		{
			get { return "materia"; }
		}
	}

	/// <summary>
	/// アンケート時の女の子アイコンのロード
	/// </summary>
	public class PollGirlIcon : PartsLoader
	{
		public PollGirlIcon()
		{
		}

		public override string FileName
		{
			get { return "poll-girl-icon"; }
		}
	}

	/// <summary>
	/// アンケートパーツ
	/// </summary>
	public class PollParts : PartsLoader
	{
		public PollParts()
		{
		}

		public override string FileName
		{
			get { return "poll"; }
		}
	}

	/// <summary>
	/// プレプレゼント: 背景のロード
	/// </summary>
	public class PresentBGParts : PartsLoader
	{
		private string assetId;

		/// <summary>
		/// The same id names both the package ("present-bg-7") and the texture inside it
		/// ("background_7"), so the two must stay in step.
		/// </summary>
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

		public IEnumerator<Texture2D> LoadBGTextureAsync()
		{
			return LoadTextureAsync("background_" + assetId);
		}
	}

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

		public IEnumerator<Texture2D> LoadCharaTextureAsync()
		{
			return LoadTextureAsync("chara_" + assetId);
		}
	}

	/// <summary>
	/// ルームで使用するスタンプの読み込み
	/// </summary>
	public class RoomStamp : PartsLoader
	{
		public RoomStamp()
		{
		}

		public override string FileName
		{
			get { return "room-stamp"; }
		}

		public IEnumerator<Texture2D> LoadStampAsync(int id)
		{
			// The stamp id is zero-padded to three digits, so id 5 loads "stamp_multi_005"; ids of
			// 1000 or more come out with four digits and no padding.
			return LoadTextureAsync("stamp_multi_" + id.ToString("000"));
		}
	}

	/// <summary>
	/// 看板画面のロード
	/// </summary>
	public class SignboardParts : PartsLoader
	{
		public SignboardParts()
		{
		}

		public override string FileName
		{
			get { return "signboard"; }
		}
	}

	/// <summary>
	/// Slotパーツ（ガチャ）
	/// </summary>
	public class SlotParts : PartsLoader
	{
		public SlotParts()
		{
		}

		public override string FileName
		{
			get { return "slot"; }
		}
	}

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
			// Unlike the other loaders, this returns a Material built by LoadYCgACoAsync rather
			// than a plain Texture2D.
			return LoadYCgACoAsync("splash_screen");
		}
	}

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
		/// Names listed here are stored as raw bytes in a TextAsset rather than as a texture, and
		/// are rebuilt into a texture when loaded.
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
			// Every plain texture load from this package releases Read/Write; call
			// LoadReadableTexture with false when the pixels must stay readable.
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
				if (asset != null)
				{
					texture = asset.CreateTexture(name, makeNoLongerReadable);
					// The TextAsset is unloaded as soon as the texture has been built from it, so
					// its bytes are not kept in memory twice.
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
				while (load.MoveNext())
				{
					// Each step yields null while loading is still going on, so callers must keep
					// stepping until the enumerator ends and use its last value.
					yield return texture;
				}
				if (load.Current != null)
				{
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
			// The final yield carries the finished texture, or null if the asset was not found.
			yield return texture;
		}

	}
}
