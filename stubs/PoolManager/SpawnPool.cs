// Replacement for the PoolManager plug-in: SpawnPool, which hands out instances of prefabs and takes them back for reuse.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	/// <summary>
	/// Unlike the plug-in's SpawnPool, which is an IList of its spawned instances, this stub can
	/// only enumerate and count them.
	/// </summary>
	public class SpawnPool : MonoBehaviour, IEnumerable<Transform>
	{
		public string poolName = "";
		public bool dontReparent;
		public bool dontDestroyOnLoad;
		// A spawned particle system goes back to the pool when it stops, or after this many seconds.
		public float maxParticleDespawnTime = 300f;
		public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

		readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

		public Transform group { get { return transform; } }

		void Awake()
		{
			if (dontDestroyOnLoad) DontDestroyOnLoad(gameObject);
			// Unlike the plug-in, which also strips "(Clone)" from the name, this stub removes
			// only "Pool".
			if (string.IsNullOrEmpty(poolName)) poolName = name.Replace("Pool", "");
			PoolManager.Pools.Add(this);
			foreach (PrefabPool p in _perPrefabPoolOptions) CreatePrefabPool(p);
		}

		void OnDestroy() { PoolManager.Pools.Remove(this); }

		public PrefabPool GetPrefabPool(Transform prefab)
		{
			foreach (PrefabPool p in prefabPools) if (p.prefab == prefab) return p;
			return null;
		}

		public void CreatePrefabPool(PrefabPool prefabPool)
		{
			if (prefabPool == null || prefabPool.prefab == null || GetPrefabPool(prefabPool.prefab) != null) return;
			prefabPool.spawnPool = this;
			prefabPools.Add(prefabPool);
			prefabPool.Preload(dontReparent ? null : group);
		}

		public Transform Spawn(Transform prefab) { return Spawn(prefab, null, false, Vector3.zero, Quaternion.identity); }
		public Transform Spawn(Transform prefab, Transform parent) { return Spawn(prefab, parent, false, Vector3.zero, Quaternion.identity); }
		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, null, true, pos, rot); }
		public Transform Spawn(GameObject prefab) { return Spawn(prefab.transform); }
		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab, pos, rot, null); }
		public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot, Transform parent)
		{
			if (prefab == null) return null;
			Transform inst = Spawn(prefab.transform, parent, true, pos, rot);
			ParticleSystem ps = inst.GetComponent<ParticleSystem>();
			if (ps == null) return null;
			ps.Play(true);
			StartCoroutine(DespawnWhenDone(ps));
			return ps;
		}
		IEnumerator DespawnWhenDone(ParticleSystem ps)
		{
			float waited = 0f;
			yield return null;
			while (ps != null && ps.IsAlive(true) && waited < maxParticleDespawnTime)
			{
				waited += Time.deltaTime;
				yield return null;
			}
			if (ps != null && IsSpawned(ps.transform)) Despawn(ps.transform);
		}
		Transform Spawn(Transform prefab, Transform parent, bool placed, Vector3 pos, Quaternion rot)
		{
			if (prefab == null) return null;
			PrefabPool pool = GetPrefabPool(prefab);
			if (pool == null)
			{
				pool = new PrefabPool(prefab) { preloadAmount = 0 };
				CreatePrefabPool(pool);
			}
			Transform home = parent != null ? parent : (dontReparent ? null : group);
			Transform inst = pool.Take(home);
			if (inst.parent != home) inst.SetParent(home, false);
			if (placed) { inst.position = pos; inst.rotation = rot; }
			inst.gameObject.SetActive(true);
			inst.gameObject.SendMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			if (instance == null) return;
			foreach (PrefabPool p in prefabPools)
			{
				if (!p.Return(instance)) continue;
				instance.gameObject.SendMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
				if (!dontReparent && instance.parent != group) instance.SetParent(group, false);
				instance.gameObject.SetActive(false);
				return;
			}
			Debug.LogError(string.Format("SpawnPool {0}: {1} was not spawned by this pool", poolName, instance.name));
		}
		public void Despawn(Transform instance, float seconds) { StartCoroutine(DespawnLater(instance, seconds)); }
		IEnumerator DespawnLater(Transform instance, float seconds)
		{
			yield return new WaitForSeconds(seconds);
			Despawn(instance);
		}

		public void DespawnAll()
		{
			foreach (PrefabPool p in prefabPools)
				foreach (Transform t in p.spawned.ToArray()) Despawn(t);
		}

		public bool IsSpawned(Transform instance)
		{
			foreach (PrefabPool p in prefabPools) if (p.spawned.Contains(instance)) return true;
			return false;
		}

		// Enumerates the instances that are out now.
		public IEnumerator<Transform> GetEnumerator()
		{
			foreach (PrefabPool p in prefabPools)
				foreach (Transform t in p.spawned.ToArray()) yield return t;
		}
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public int Count
		{
			get { int n = 0; foreach (PrefabPool p in prefabPools) n += p.spawned.Count; return n; }
		}
	}
}
