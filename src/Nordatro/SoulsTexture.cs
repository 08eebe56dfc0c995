/*
 * Caches textures loaded through JobLoader, keyed by a texture kind and an id, with a load count
 * per key. Each kind has a Load, Get and Release method. Load fills the cache and raises the
 * count, Get only looks up, and Release releases the texture once, lowers the count and drops the
 * entry at zero. All methods share one key field, set by a Set...Key helper at the start of each
 * public call. AllRelease releases each entry as many times as its count and empties both
 * dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
using Asset;

namespace Nordatro
{
	public class SoulsTexture
	{
		/// <summary>
		/// Scratch key reused by every method; its type and id are overwritten at the start of each
		/// public call.
		/// </summary>
		private JobLoader.Key _key = new JobLoader.Key();
		private Dictionary<JobLoader.Key, IMakenTexture> textures = new Dictionary<JobLoader.Key, IMakenTexture>();
		/// <summary>
		/// For each key, the Load calls that created or replaced its texture minus the Release
		/// calls. A key missing here counts as 0.
		/// </summary>
		private Dictionary<JobLoader.Key, int> counters = new Dictionary<JobLoader.Key, int>();
		private int Counter { get { return counters.ContainsKey( _key ) ? counters[_key] : 0; } }
		/// <summary>
		/// Returns the count after the change, e.g. 1 for a key seen the first time.
		/// </summary>
		private int CounterIncrement()
		{
			if (!counters.ContainsKey( _key ))
			{
				counters[_key] = 1;
			}
			else
			{
				counters[_key] = counters[_key] + 1;
			}
			return Counter;
		}
		private int CounterDecrement()
		{
			if (counters.ContainsKey( _key ))
			{
				// Clamped at 0, so the count never goes negative. With no entry nothing is stored
				// and Counter reads 0.
				counters[_key] = Mathf.Max(0, counters[_key] - 1);
			}
			return Counter;
		}

		// battle_

		public RMakenTexture LoadBattle( int id, bool async, bool overlap = false )
		{
			SetBattleKey( id );
			// With overlap false, an existing entry is returned as it is and the count stays. With
			// overlap true the entry is replaced by a new load and the count rises, so loading id
			// 5 twice this way gives count 2.
			if (overlap || !textures.ContainsKey( _key ))
			{
				textures[_key] = JobLoader.LoadRetainMakenTexture( _key, async );
				CounterIncrement();
			}
			// The cast throws InvalidCastException if the cached value is not an RMakenTexture.
			return (RMakenTexture)textures[_key];
		}

		public RMakenTexture GetBattle( int id )
		{
			SetBattleKey( id );
			// Returns null for an id never loaded or already released down to zero, and leaves the
			// count unchanged.
			return textures.ContainsKey( _key ) ? (RMakenTexture)textures[_key] : null;
		}

		public void ReleaseBattle( int id )
		{
			SetBattleKey( id );
			// Release on an uncached key does nothing. The entry stays cached until its count
			// reaches 0, so a texture with count 2 needs two Release calls before Get returns
			// null.
			if (textures.ContainsKey( _key ))
			{
				textures[_key].Release();
				if (CounterDecrement() == 0)
				{
					textures.Remove( _key );
				}
			}
		}

		/// <summary>
		/// The kinds differ only in the type set here, so the same id under two kinds maps to
		/// separate entries.
		/// </summary>
		private void SetBattleKey( int id )
		{
			_key.type = JobLoader.Type.Battle;
			_key.id = id;
		}

		// face_

		public RMakenTexture LoadFace( int id, bool async, bool overlap = false )
		{
			SetFaceKey( id );
			if (overlap || !textures.ContainsKey( _key ))
			{
				textures[_key] = JobLoader.LoadRetainMakenTexture( _key, async );
				CounterIncrement();
			}
			return (RMakenTexture)textures[_key];
		}
		
		public RMakenTexture GetFace( int id )
		{
			SetFaceKey( id );
			return textures.ContainsKey( _key ) ? (RMakenTexture)textures[_key] : null;
		}
		
		public void ReleaseFace( int id )
		{
			SetFaceKey( id );
			if (textures.ContainsKey( _key ))
			{
				textures[_key].Release();
				if (CounterDecrement() == 0)
				{
					textures.Remove( _key );
				}
			}
		}
		
		private void SetFaceKey( int id )
		{
			// The face kind uses JobLoader.Type.Circle.
			_key.type = JobLoader.Type.Circle;
			_key.id = id;
		}

		// standll_

		public RMakenTexture LoadStandLL( int id, bool async, bool overlap = false )
		{
			SetStandLLKey( id );
			if (overlap || !textures.ContainsKey( _key ))
			{
				textures[_key] = JobLoader.LoadRetainMakenTexture( _key, async );
				CounterIncrement();
			}
			return (RMakenTexture)textures[_key];
		}

		public RMakenTexture GetStandLL( int id )
		{
			SetStandLLKey( id );
			return textures.ContainsKey( _key ) ? (RMakenTexture)textures[_key] : null;
		}

		public void ReleaseStandLL( int id )
		{
			SetStandLLKey( id );
			if (textures.ContainsKey( _key ))
			{
				textures[_key].Release();
				if (CounterDecrement() == 0)
				{
					textures.Remove( _key );
				}
			}
		}

		private void SetStandLLKey( int id )
		{
			_key.type = JobLoader.Type.StandLL;
			_key.id = id;
		}

		// standm_

		public RMakenTexture LoadStandM( int id, bool async, bool overlap = false )
		{
			SetStandMKey( id );
			if (overlap || !textures.ContainsKey( _key ))
			{
				textures[_key] = JobLoader.LoadRetainMakenTexture( _key, async );
				CounterIncrement();
			}
			return (RMakenTexture)textures[_key];
		}

		public RMakenTexture GetStandM( int id )
		{
			SetStandMKey( id );
			return textures.ContainsKey( _key ) ? (RMakenTexture)textures[_key] : null;
		}

		public void ReleaseStandM( int id )
		{
			SetStandMKey( id );
			if (textures.ContainsKey( _key ))
			{
				textures[_key].Release();
				if (CounterDecrement() == 0)
				{
					textures.Remove( _key );
				}
			}
		}

		private void SetStandMKey( int id )
		{
			_key.type = JobLoader.Type.StandM;
			_key.id = id;
		}

		// stand_

		public RMakenTexture LoadStand( int id, bool async ,bool overlap = false)
		{
			SetStandKey( id );
			if (overlap || !textures.ContainsKey( _key ))
			{
				textures[_key] = JobLoader.LoadRetainMakenTexture( _key, async );
				CounterIncrement();
			}
			return (RMakenTexture)textures[_key];
		}

		public RMakenTexture GetStand( int id )
		{
			SetStandKey( id );
			return textures.ContainsKey( _key ) ? (RMakenTexture)textures[_key] : null;
		}

		public void ReleaseStand( int id )
		{
			SetStandKey( id );
			if (textures.ContainsKey( _key ))
			{
				textures[_key].Release();
				if (CounterDecrement() == 0)
				{
					textures.Remove( _key );
				}
			}
		}

		private void SetStandKey( int id )
		{
			_key.type = JobLoader.Type.Stand;
			_key.id = id;
		}

		// thumbnail_

		public RMakenTexture LoadThumbnail( int id, bool async, bool overlap = false)
		{
			SetThumbnailKey( id );
			if (overlap || !textures.ContainsKey( _key ))
			{
				textures[_key] = JobLoader.LoadRetainMakenTexture( _key, async );
				CounterIncrement();
			}
			return (RMakenTexture)textures[_key];
		}

		public RMakenTexture GetThumbnail( int id )
		{
			SetThumbnailKey( id );
			return textures.ContainsKey( _key ) ? (RMakenTexture)textures[_key] : null;
		}

		public void ReleaseThumbnail( int id )
		{
			SetThumbnailKey( id );
			if (textures.ContainsKey( _key ))
			{
				textures[_key].Release();
				if (CounterDecrement() == 0)
				{
					textures.Remove( _key );
				}
			}
		}
		
		private void SetThumbnailKey( int id )
		{
			_key.type = JobLoader.Type.Thumbnail;
			_key.id = id;
		}

		// Atlas_

		public RMakenTexture LoadAtlas( int id, bool async, bool overlap = false)
		{
			SetAtlasKey( id );
			if (overlap || !textures.ContainsKey( _key ))
			{
				textures[_key] = JobLoader.LoadRetainMakenTexture( _key, async );
				CounterIncrement();
			}
			return (RMakenTexture)textures[_key];
		}

		public RMakenTexture GetAtlas( int id )
		{
			SetAtlasKey( id );
			return textures.ContainsKey( _key ) ? (RMakenTexture)textures[_key] : null;
		}

		public void ReleaseAtlas( int id )
		{
			SetAtlasKey( id );
			if (textures.ContainsKey( _key ))
			{
				textures[_key].Release();
				if (CounterDecrement() == 0)
				{
					textures.Remove( _key );
				}
			}
		}
		
		private void SetAtlasKey( int id )
		{
			_key.type = JobLoader.Type.SMAtlas;
			_key.id = id;
		}

		// EnemyAtlas_

		public RMakenTexture LoadEnemyAtlas( int id, bool async, bool overlap = false )
		{
			SetEnemyAtlasKey( id );
			if (overlap || !textures.ContainsKey( _key ))
			{
				textures[_key] = JobLoader.LoadRetainMakenTexture( _key, async );
				CounterIncrement();
			}
			return (RMakenTexture)textures[_key];
		}

		public RMakenTexture GetEnemyAtlas( int id )
		{
			SetEnemyAtlasKey( id );
			return textures.ContainsKey( _key ) ? (RMakenTexture)textures[_key] : null;
		}

		public void ReleaseEnemyAtlas( int id )
		{
			SetEnemyAtlasKey( id );
			if (textures.ContainsKey( _key ))
			{
				textures[_key].Release();
				if (CounterDecrement() == 0)
				{
					textures.Remove( _key );
				}
			}
		}

		private void SetEnemyAtlasKey( int id )
		{
			_key.type = JobLoader.Type.SMEnemyAtlas;
			_key.id = id;
		}

		public void AllRelease()
		{
			// _key is reassigned for each entry because Counter and CounterDecrement read it. The
			// loop changes only counters, never textures, so enumerating textures stays valid.
			foreach (var x in textures)
			{
				_key = x.Key;
				while (0 < Counter)
				{
					x.Value.Release();
					CounterDecrement();
				}
			}
			// Both dictionaries are emptied afterward, so every Get returns null until the next
			// Load.
			counters.Clear();
			textures.Clear();
		}
	}
}
