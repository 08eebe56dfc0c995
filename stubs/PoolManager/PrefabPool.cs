// Replacement for the PoolManager plug-in: PrefabPool, the spawned and waiting instances of one prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// Unlike the plug-in's PrefabPool, this stub has no instance limit and no culling of despawned
	/// instances.
	/// </summary>
	public class PrefabPool
	{
		public Transform prefab;
		public GameObject prefabGO;
		public int preloadAmount = 1;
		public SpawnPool spawnPool;

		internal readonly List<Transform> spawned = new List<Transform>();
		internal readonly List<Transform> despawned = new List<Transform>();

		public PrefabPool() { }
		public PrefabPool(Transform prefab)
		{
			this.prefab = prefab;
			prefabGO = prefab != null ? prefab.gameObject : null;
		}

		public List<Transform> spawnedItems { get { return spawned; } }
		public List<Transform> despawnedItems { get { return despawned; } }
		public int totalCount { get { return spawned.Count + despawned.Count; } }

		// A waiting instance, or a new copy of the prefab when none waits.
		internal Transform Take(Transform parent)
		{
			despawned.RemoveAll(t => t == null);
			Transform inst;
			if (despawned.Count > 0)
			{
				inst = despawned[despawned.Count - 1];
				despawned.RemoveAt(despawned.Count - 1);
			}
			else
			{
				inst = Object.Instantiate(prefab, parent);
				inst.name = prefab.name + (totalCount + 1).ToString("000");
			}
			spawned.Add(inst);
			return inst;
		}

		internal bool Return(Transform inst)
		{
			if (!spawned.Remove(inst)) return false;
			despawned.Add(inst);
			return true;
		}

		internal void Preload(Transform parent)
		{
			while (totalCount < preloadAmount)
			{
				Transform inst = Object.Instantiate(prefab, parent);
				inst.name = prefab.name + (totalCount + 1).ToString("000");
				inst.gameObject.SetActive(false);
				despawned.Add(inst);
			}
		}
	}
}
