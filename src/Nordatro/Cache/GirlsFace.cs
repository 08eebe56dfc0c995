/*
 * Caches one weapon texture per weapon id in two dictionaries, one for stand images and one for
 * damage (isBreak) images. Load creates a persistent instance when none exists and queues a load
 * coroutine if the texture is absent or the asset version changed. Update runs the queued
 * coroutines one at a time. Fetch returns the texture only while no load is pending for it, and
 * marks it as used. Each time the "Battle" scene loads, the cache ages every entry: one fetched
 * since then survives two unfetched Battle loads and is released on the third.
 */
namespace Nordatro.Cache
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using AssetLoad;

	public class GirlsFace : SingletonMonoBehaviour<GirlsFace>
	{
		class TexData
		{
			public Texture2D	texture		;
			/// <summary>
			/// Usage mark: 1 or more after a fetch, then 0 and -1 after unfetched Battle loads; a
			/// negative mark means the next Battle load unloads the texture.
			/// </summary>
			public int			counter		;
			public int			version		;
			/// <summary>
			/// Number of LoadAsset coroutines queued for this entry and not yet started.
			/// </summary>
			public int			queue		;

			public void Unload()
			{
				if ( texture != null )
				{
					texture.name = texture.name.Replace( "(cache)", string.Empty );
					Unloader.Texture( texture );
				}

				texture = null;
				counter = 0;
				version = 0;
			}
		}

		Dictionary<int,TexData>	standCache	= new Dictionary<int,TexData>();
		Dictionary<int,TexData>	damageCache	= new Dictionary<int,TexData>();
		Queue<IEnumerator>		loadQueue	= new Queue<IEnumerator>();

		public static void Load( int weaponId, bool isBreak )
		{
			if ( !HasInstance )
			{
				var obj = new GameObject("~GirlsFace");
				_instance = obj.AddComponent<GirlsFace>();
				_instance.EnableDontDestroyOnLoad();
			}

			Instance.Enqueue( weaponId, isBreak );
		}

		public static Texture2D Fetch( int weaponId, bool isBreak )
		{
			return HasInstance ? Instance.GetTexture( weaponId, isBreak ) : null;
		}

		void Update()
		{
			// Only the head coroutine moves one step per frame, so loads run strictly in order.
			if ( 0 < loadQueue.Count && !loadQueue.Peek().MoveNext() )
			{
				loadQueue.Dequeue();
			}
		}

		void OnLevelWasLoaded( int level )
		{
			if ( Application.loadedLevelName == "Battle" )
			{
				NonAccessCacheClear();
			}
		}

		void NonAccessCacheClear()
		{
			foreach ( var pair in standCache )
			{
				if ( TexDataClear( pair.Value ) )
				{
					Debug.LogFormat( "CacheClear {0} (Stand)", pair.Key );
				}
			}

			foreach ( var pair in damageCache )
			{
				if ( TexDataClear( pair.Value ) )
				{
					Debug.LogFormat( "CacheClear {0} (Damage)", pair.Key );
				}
			}
		}

		bool TexDataClear( TexData texData )
		{
			if ( texData.counter < 0 )
			{
				texData.Unload();
				return true;
			}
			else
			if ( 0 < texData.counter )
			{
				texData.counter = 0;
			}
			else
			if ( texData.counter == 0 )
			{
				texData.counter = -1;
			}
			return false;
		}

		Texture2D GetTexture( int weaponId, bool isBreak )
		{
			TexData texData;
			if ( (isBreak ? damageCache : standCache).TryGetValue( weaponId, out texData ) )
			{
				if ( texData.queue <= 0 )
				{
					// Max lifts a -1 mark straight to 1 instead of 0, so a fetched entry is never
					// half-aged.
					texData.counter = Mathf.Max( 1, texData.counter + 1 );
					return texData.texture;
				}
			}
			return null;
		}

		void Enqueue( int weaponId, bool isBreak )
		{
			TexData texData = null;
			Dictionary<int,TexData> dict = isBreak ? damageCache : standCache;
			if ( !dict.TryGetValue( weaponId, out texData ) )
			{
				texData = new TexData();
				dict.Add( weaponId, texData );
			}

			// A missing texture with a pending load is already covered by that load, so no second
			// load is queued.
			if ( texData.texture == null && 0 < texData.queue )
			{
				return;
			}

			bool IsLoadProcess = false;

			IsLoadProcess |= ( texData.texture == null );
			IsLoadProcess |= AssetController.VersionModified( "weapon-" + weaponId );

			if ( IsLoadProcess )
			{
				++texData.queue;
				loadQueue.Enqueue( LoadAsset( weaponId, isBreak ) );
			}
		}

		IEnumerator LoadAsset( int weaponId, bool isBreak )
		{
			TexData texData = (isBreak ? damageCache : standCache)[weaponId];
			--texData.queue;
			
			// Only the last queued coroutine for an entry does the work. With two enqueues, queue
			// is 2; the first run drops it to 1 and exits, and the second drops it to 0 and loads.
			if ( 0 < texData.queue )
			{
				yield break;
			}

			Unloader.Texture( texData.texture );
			texData.texture = null;

			using ( var asset = new WeaponParts( weaponId ) )
			{
				var load = asset.LoadBundle();
				while( load.MoveNext() )
				{
					yield return null;
				}
				
				texData.texture = asset.LoadTexture( isBreak ? "damage_m1" : "stand_m1" );
				// Unload removes this suffix again before releasing the texture.
				texData.texture.name += "(cache)";
				texData.version = VersionData.Get( asset.FileName );
			}
		}
	}
}
