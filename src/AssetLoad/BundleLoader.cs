/*
 * Keeps one loader object alive across scenes, caches a bundle reference per file name, and
 * advances loads and unloads once per frame. On first access it fetches the current version
 * number, then the packed file list for that number, and unpacks it into per-file asset info. Load
 * reads that info and either completes at once or queues a load. Update then steps each queued
 * load, reports progress to a download display, and removes unloaded entries.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using BattleEngine;
using MsgPack;
using System.Linq;
using Nordatro;


namespace AssetLoad
{
	public class BundleLoader : MonoBehaviour
	{
		/// <summary>
		/// バンドルキャッシュ
		/// </summary>
		private static Dictionary<string, BundleRef> cache = new Dictionary<string, BundleRef>();

		/// <summary>
		/// キャッシュ属性
		/// </summary>
		public static Dictionary<string, BundleRef> Cache { get { return cache; } }

		/// <summary>
		/// アセット情報
		/// </summary>
		private static Dictionary<string, AssetInfo> fileInfo;

		/// <summary>
		/// アセット情報
		/// </summary>
		public static Dictionary<string, AssetInfo> FileInfo { get { return fileInfo; } }

		/// <summary>
		/// True while the file list is being fetched; it stops a second fetch from starting, and
		/// Update does nothing while it is set.
		/// </summary>
		private static bool updateInfo;
		public static bool UpdateInfo { get { return updateInfo; } }

		private static BundleLoader loader = null;

		private FileDownloading downloading;

		/// <summary>
		/// Keys of bundles unloaded this frame; they are removed after the loop because a
		/// Dictionary cannot change while it is being enumerated.
		/// </summary>
		private List<string> removeKeys = new List<string>();

		/// <summary>
		/// ローダー用オブジュエクト
		/// </summary>
		static public BundleLoader Instance
		{
			get
			{
				// Reuses a loader already in the scene, otherwise creates one; either way it
				// survives scene changes and starts the first version fetch.
				if ( loader == null )
				{
					loader = GameObject.FindObjectOfType<BundleLoader>();

					if ( loader == null )
					{
						loader		  = new GameObject( "~BundleLoader" ).AddComponent<BundleLoader>();
					}

					GameObject.DontDestroyOnLoad( loader.gameObject );
					VersionUpdate();
				}

				return loader;
			}
		}

		private void Awake()
		{
			// Any extra loader component destroys its own object, so only the singleton remains.
			if ( GetComponent<BundleLoader>() != Instance )
			{
				GameObject.Destroy( gameObject );
			}
		}

		/// <summary>
		/// バンドル名からバンドル参照を取得する。
		/// </summary>
		/// <param name="name">バンドル名</param>
		public IBundleRef FindBundleName( string name )
		{
			BundleRef result;
			// Gives null when the name was never loaded or Update has already removed it.
			cache.TryGetValue( name, out result );
			return result;
		}

		/// <summary>
		/// バージョン情報のアップデート
		/// </summary>
		public static void VersionUpdate()
		{
			if ( updateInfo )
			{
				return;
			}

			updateInfo = true;
			MakenLog.Debug( "VersionUpdate" );
			
			LoadVersion( ( number ) =>
			{
				MakenLog.Debug( "AssetVersion : " + number );
				LoadPack( number, ( bytes ) =>
				{
					var unpack = new ObjectPacker();
					var version = unpack.Unpack<AssetVersion>( bytes );
					// Keys are asset names, so names in the pack must be unique, since
					// ToDictionary throws on a repeated key.
					fileInfo = version.files.ToDictionary( ( info ) => { return info.name; }, ( info ) => { return info; } );
					updateInfo = false;
				} );
			} );
		}

		/// <summary>
		/// 最新バージョンを読み込む
		/// </summary>
		/// <param name="onSuccess">動作正常終了処理</param>
		private static void LoadVersion( Action<int> onSuccess )
		{
			var url = MakenConfig.Asset.URL + "/version/android/current";

			var www = MakenWWW.Get( url );

			www.Error( ( ex ) =>
			{
				MakenLog.Exception( ex );
			} );

			www.Retry( -1 );

			www.Success( ( text ) =>
			{
				onSuccess( int.Parse( text ) );
			} );
		}

		/// <summary>
		/// バージョン情報を読み込む
		/// </summary>
		/// <param name="onSuccess">動作正常終了処理</param>
		private static void LoadPack( int version, System.Action<byte[]> onSuccess )
		{
			var url = MakenConfig.Asset.URL + "/version/android/version-" + version;
			var www = MakenWWW.GetAndGetBytes( url );

			www.Error( ( ex ) =>
			{
				MakenLog.Error( ex );
			} );

			www.Retry( -1 );

			www.Success( ( bytes ) =>
			{
				onSuccess( bytes );
			} );
		}

		/// <summary>
		/// 最新バージョンを読み込む
		/// </summary>
		public static int LatestFileVersion( string fileName )
		{
			AssetInfo result = null;

			if ( FileInfo != null )
			{
				FileInfo.TryGetValue( fileName, out result );
			}

			// -1 means the list has not arrived yet or the name is not in it.
			return result != null ? result.version : -1;
		}

		/// <summary>
		/// ファイルの読み込み
		/// </summary>
		/// <param name="fileName">ファイル名</param>
		public IBundleRef Load( string fileName, LoadEventHandler onComplete )
		{
			AssetInfo info = null;

			if ( FileInfo != null )
			{
				FileInfo.TryGetValue( fileName, out info );
			}

			// Files missing from the list, or requested before it arrives, get version 1 with no
			// CRC.
			if ( info == null )
			{
				info = new AssetInfo();
				info.version = 1;
				info.crc = null;
			}

			BundleRef bundleRef;

			if ( ! cache.TryGetValue( fileName, out bundleRef ) )
			{
				bundleRef = new BundleRef( fileName );
				cache.Add( fileName, bundleRef );
			}

			// アセット情報が違う時はアップデート
			if ( bundleRef.CheckUpdate( info.version ) )
			{
				// When CheckUpdate reports a version change, the callback is deferred until Update
				// has stepped the load.
				bundleRef.SetLoad( info, onComplete );
				return bundleRef;
			}

			bundleRef.BundleCreate();

			var bundle = bundleRef.AssetBundle;

			// A bundle already in memory completes synchronously: a pending unload is cancelled
			// and onComplete runs before Load returns.
			if ( bundle != null)
			{
				bundleRef.IsUnload = false;
				onComplete( bundle );
			}
			else
			{
				// info may be the entry stored in FileInfo, so this also raises the stored
				// version; e.g. placeholder version 1 against cached version 3 loads version 3.
				info.version = Mathf.Max( info.version, bundleRef.Version );
				bundleRef.SetLoad( info, onComplete );
			}

			return bundleRef;
		}

		/// <summary>
		/// アンロード
		/// </summary>
		/// <remarks>アセットバンドルいすく場合は、メモリが解放される。</remarks>
		/// <param name="fileName">ファイル名</param>
		public void Unload( string fileName )
		{
			Unload( fileName, false );
		}

		/// <summary>
		/// アンロード
		/// </summary>
		/// <remarks>アセットバンドルいすく場合は、メモリが解放される。</remarks>
		/// <param name="fileName">ファイル名</param>
		/// <param name="allLoaded">ロードされたアセットも破棄する</param>
		public void Unload( string fileName, bool allLoaded )
		{
			Unload( fileName, allLoaded, null );
		}

		/// <summary>
		/// アンロード
		/// </summary>
		/// <remarks>アセットバンドルいすく場合は、メモリが解放される。</remarks>
		/// <param name="fileName">ファイル名</param>
		public void Unload( string fileName, UnloadEventHandler onUnload )
		{
			Unload( fileName, false, onUnload );
		}

		/// <summary>
		/// アンロード
		/// </summary>
		/// <remarks>アセットバンドルいすく場合は、メモリが解放される。</remarks>
		/// <param name="fileName">ファイル名</param>
		/// <param name="allLoaded">ロードされたアセットも破棄する</param>
		public void Unload( string fileName, bool allLoaded, UnloadEventHandler onUnload )
		{
			BundleRef bundleRef;

			// An unknown name has nothing to unload, so the callback runs immediately.
			if ( ! cache.TryGetValue( fileName, out bundleRef ) )
			{
				if ( onUnload != null )
				{
					onUnload();
				}

				return;
			}

			// Only marks the bundle; Update performs the unload in a later frame.
			bundleRef.SetUnload( allLoaded, onUnload );
		}

		/// <summary>
		/// アンロード
		/// </summary>
		public void AllUnload()
		{
			AllUnload( false );
		}

		/// <summary>
		/// 全アンロード
		/// </summary>
		/// <param name="allLoaded">ロードされたアセットも破棄する</param>
		public void AllUnload( bool allLoaded )
		{
			AllUnload( allLoaded, null );
		}

		/// <summary>
		/// アンロード
		/// </summary>
		public void AllUnload( UnloadEventHandler onUnload )
		{
			AllUnload( false, onUnload );
		}

		/// <summary>
		/// 全アンロード
		/// </summary>
		/// <param name="allLoaded">ロードされたアセットも破棄する</param>
		public void AllUnload( bool allLoaded, UnloadEventHandler onUnload )
		{
			foreach ( var item in cache )
			{
				item.Value.SetUnload( allLoaded, null );
			}

			if ( onUnload != null )
			{
				StartCoroutine( OnUnload( onUnload ) );
			}
		}

		IEnumerator OnUnload( UnloadEventHandler onUnload )
		{
			// Waits frame by frame until no bundle is still marked for unloading and no removal is
			// pending.
			while ( 0 < removeKeys.Count || cache.Values.Any( ( bundle ) => bundle.IsUnload ) )
			{
				yield return null;
			}

			onUnload();
		}

		private void Update()
		{
			// 情報の更新チェック
			if ( updateInfo )
			{
				return;
			}

			// No list and no fetch running starts a new fetch; this frame is skipped.
			if ( fileInfo == null )
			{
				VersionUpdate();
				return;
			}

			if ( downloading == null )
			{
				var scene = Nordatro.SingletonMonoBehaviour<SceneFront>.Instance;

				if ( scene != null )
				{
					downloading = scene.Downloading;
				}
			}

			// コールチャンでバンドルのチェック

			foreach ( var item in cache )
			{
				var key     = item.Key;
				var bundle  = item.Value;

				// Loading is checked first: a bundle that is both loading and marked for unload is
				// stepped, not unloaded, this frame.
				if ( bundle.IsLoading )
				{
					if ( downloading != null )
					{
						// The display tracks one bundle at a time: it gets progress for the bundle
						// it shows, and an idle display (null FileName) takes this bundle.
						if ( downloading.FileName == bundle.FileName )
						{
							downloading.SetRate( bundle.Progress );
						}
						else if ( downloading.FileName == null )
						{
							downloading.SetBundle( bundle.FileName );
						}
					}
					// Each frame advances the load enumerator by one step, so loads progress only
					// while Update runs.
					bundle.LoadEnumerator.MoveNext();
				}
				else if ( bundle.IsUnload )
				{
					
					bundle.Unload();
					removeKeys.Add( key );
				}
			}

			if ( 0 < removeKeys.Count )
			{
				foreach ( var key in removeKeys )
				{
					cache.Remove( key );
				}

				removeKeys.Clear();
			}
		}
	}
}
