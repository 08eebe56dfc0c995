/*
 * Tracks one asset bundle kept as a ".dat" file under the temporary cache, downloading a
 * compressed archive, extracting it and opening the bundle when a load is requested. SetLoad
 * queues callbacks and creates LoadEnumerator, which the caller must step until EndLoad clears it.
 * Unloading is split too: SetUnload only marks the request, and Unload carries it out and fires
 * the queued callbacks. The AssetBundle property hides the bundle while either request is pending.
 */
using UnityEngine;
using MsgPack;
using System.Collections;
using System;
using Nordatro;
using System.IO;
using System.Collections.Generic;

namespace AssetLoad
{
	public class BundleRef : IBundleRef
	{
		/// <summary>
		/// アセットバンドル参照
		/// </summary>
		private AssetBundle assetBundle;

		/// <summary>
		/// 取得用ディレクトリ
		/// </summary>
		public static string AssetsDir = Path.Combine( Application.temporaryCachePath, "assets" );

		/// <summary>
		/// バンドル名
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// バンドルファイルパス
		/// </summary>
		public string FilePath { get; private set; }

		/// <summary>
		/// バージョン
		/// </summary>
		public int Version { get; private set; }

		/// <summary>
		/// CRC
		/// </summary>
		public string CRC { get; private set; }

		/// <summary>
		/// アンロードするか？
		/// </summary>
		public bool IsUnload { get; set; }

		/// <summary>
		/// ロードされた全アセットをアンロードするか？
		/// </summary>
		public bool AllUnLoaded { get; set; }

		/// <summary>
		/// ロード中IEnumerator
		/// </summary>
		public IEnumerator LoadEnumerator { get; private set; }

		/// <summary>
		/// ロード中？
		/// </summary>
		public bool IsLoading { get { return LoadEnumerator != null; } }

		/// <summary>
		/// ロード進捗
		/// </summary>
		public float Progress { get; private set; }

		public AssetBundle AssetBundle
		{
			get
			{
				// Callers get null during a load and between SetUnload and Unload, even while the
				// field still holds a bundle.
				if ( IsUnload || IsLoading )
				{
					return null;
				}

				return assetBundle;
			}
		}

		private LoadEventHandler onComplete = ( bundle ) => {};
		private UnloadEventHandler onUnload = () => {};

		public BundleRef( string fileName )
		{
			FileName		= fileName;
			IsUnload		= false;
			AllUnLoaded		= false;
			Version         = VersionData.Get( fileName );
			// -1 means no load has started yet; Load resets it to 0.
			Progress        = -1f;
			FilePath        = Path.Combine( AssetsDir, FileName + ".dat" );
		}

		public bool CheckUpdate( int version )
		{
			// Any difference counts as an update, whether the given version is newer or older.
			return Version != version;
		}

		/// <summary>
		/// AssetBundleの生成
		/// </summary>
		public void BundleCreate()
		{
			if ( assetBundle == null && File.Exists( FilePath ) )
			{
				assetBundle = AssetBundle.CreateFromFile( FilePath );
			}
		}

		/// <summary>
		/// ロードリクエスト
		/// </summary>
		/// <param name="info">アセット情報</param>
		/// <param name="action">動作終了時処理</param>
		public void SetLoad( AssetInfo info, LoadEventHandler action )
		{
			IsUnload        = false;

			// While a load runs, a second request only adds its callback; its version and CRC are
			// ignored, and every callback fires together in EndLoad.
			if ( IsLoading )
			{
				onComplete += action;
				return;
			}

			Version         = info.version;
			CRC             = info.crc;
			onComplete		+= action;

			if ( !Directory.Exists( AssetsDir ) )
			{
				Directory.CreateDirectory( AssetsDir );
			}

			LoadEnumerator  = Load();
		}

		/// <summary>
		/// ロード
		/// </summary>
		private IEnumerator Load()
		{
			Progress	= 0f;
			// 現在のバージョンがあれば破棄
			if ( assetBundle != null )
			{
				assetBundle.Unload( AllUnLoaded );
				assetBundle = null;
				IsUnload = false;
			}

			var latestVersion = BundleLoader.LatestFileVersion( FileName );

			// The version only moves up, so a newer server version replaces the requested one.
			if ( Version < latestVersion )
			{
				Version = latestVersion;
			}

			// ファイル取得処理

			var download	= Path.Combine( AssetsDir, FileName + ".cmp" );
			var name		= string.Format( "{0}.v{1}{2}", FileName, Version, ".cmp" );
			var url			= MakenConfig.Asset.URL + "/package/android/" + name;

			MakenLog.DebugFormat( "DL ({0}) {1}", Version, url );

			// Only the success callback clears this, inside a finally, so a failed write still
			// ends the wait loop below.
			bool isApi      = true;

			var www			= MakenWWW.GetAndGetBytes( url );

			www.Retry( -1 );
			www.WaitTimeOut( 30000 );

			www.Error( ( ex ) =>
			{
				MakenLog.Exception( ex );
			} );

			www.Progress( ( value ) =>
			{
				Progress	= value;
			} );

			www.Success( ( data ) =>
			{
				ThreadAction.Enqueue( () =>
				{
					try
					{
						File.WriteAllBytes( download, data );
					}
					finally
					{
						isApi	= false;
					}
				} );
			} );

			while ( isApi )
			{
				yield return null;
			}

			// The loop below treats 0 as extraction still pending and polls once per frame.
			var lzmaStatus	= 0;

			ThreadAction.Enqueue( () =>
			{
				lzmaStatus	= lzma.doDecompress7zip( download, AssetsDir, true, false, null );

				if ( File.Exists( download ) )
				{
					File.Delete( download );
				}
			} );

			while ( lzmaStatus == 0 )
			{
				yield return null;
			}

			if ( lzmaStatus == 1 )
			{
				BundleCreate();

				if ( assetBundle == null )
				{
					MakenLog.Error( "Create Bundle Error " + FileName );
				}
				else
				{
					VersionData.Set( FileName, Version );
				}

				EndLoad();
			}
			else
			{
				MakenLog.Error( "Decompress Error " + lzmaStatus + " " + FileName );
				// A failed extraction replaces the enumerator with a fresh Load, so the caller's
				// next step starts the download again with the callbacks still queued.
				LoadEnumerator = Load();
			}
		}

		/// <summary>
		/// ロード終了処理
		/// </summary>
		private void EndLoad()
		{
			LoadEnumerator = null;
			// Receives the field directly, so callbacks get null when the bundle could not be
			// created.
			onComplete( assetBundle );
			// Resetting to an empty handler makes each callback fire once and keeps the delegate
			// non-null.
			onComplete		= ( bundle ) => {};
		}

		/// <summary>
		/// アンロードリクエスト
		/// </summary>
		/// <param name="allUnload">アセットをアンロードするか</param>
		public void SetUnload( bool allUnload, UnloadEventHandler action )
		{
			IsUnload = true;
			AllUnLoaded = allUnload;

			if ( action != null )
			{
				onUnload += action;
			}
		}

		/// <summary>
		/// アンロード
		/// </summary>
		public void Unload()
		{
			// アンロードするかチェック
			if ( IsUnload && assetBundle != null )
			{
				// アセットバンドルのアンロード
				assetBundle.Unload( AllUnLoaded );
				assetBundle = null;
			}

			// Flags are cleared and callbacks fired even when nothing was unloaded.
			IsUnload = false;
			AllUnLoaded = false;
			onUnload();
			onUnload        = () => { };
		}
	}
}
