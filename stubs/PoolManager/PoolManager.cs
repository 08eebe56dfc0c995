// Replacement for the PoolManager plug-in: PoolManager.Pools, the spawn pools by name.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	/// <summary>
	/// Unlike the plug-in's SpawnPoolsDict, which is an IDictionary of pools by name, this stub
	/// offers only the members shown here.
	/// </summary>
	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		internal void Add(SpawnPool pool) { pools[pool.poolName] = pool; }
		internal void Remove(SpawnPool pool)
		{
			if (pools.TryGetValue(pool.poolName, out SpawnPool p) && ReferenceEquals(p, pool)) pools.Remove(pool.poolName);
		}

		public SpawnPool Create(string poolName)
		{
			GameObject go = new GameObject(poolName + "Pool");
			SpawnPool pool = go.AddComponent<SpawnPool>();
			pool.poolName = poolName;
			pools[poolName] = pool;
			return pool;
		}

		public bool TryGetValue(string poolName, out SpawnPool spawnPool)
		{
			if (pools.TryGetValue(poolName, out spawnPool) && spawnPool != null) return true;
			spawnPool = null;
			return false;
		}
		public bool ContainsKey(string poolName) { return TryGetValue(poolName, out SpawnPool p); }
		public SpawnPool this[string key] { get { TryGetValue(key, out SpawnPool p); return p; } }
		public int Count { get { return pools.Count; } }
		public bool Destroy(string poolName)
		{
			if (!TryGetValue(poolName, out SpawnPool p)) return false;
			pools.Remove(poolName);
			Object.Destroy(p.gameObject);
			return true;
		}
	}
}
