/*
 * Wraps a SpawnPool for battle effects: it maps an effect id to a prefab and makes sure each
 * spawned instance has an EffectController. Load registers a PrefabPool with 20 preloaded
 * instances after asking BattleManager.Asset to load the effect. Spawn looks the prefab up by id
 * and returns null when none is found.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

namespace BattleEngine.UI
{
    public class EffectPool : MonoBehaviour
    {
        /// <summary>
        /// Load returns at once for ids below this.
        /// </summary>
        const int MinEffectID = 3;
        const int EffectSortOrder = 90;

        [SerializeField]
        SpawnPool pool;
        [SerializeField]
        Transform effectZen;

        Transform _transform;
        public Transform Transform { get { return _transform ?? (_transform = transform); } }

        public EffectController Spawn(int id)
        {
            EffectController effect = null;
            Transform trans = null;

            // Id 0 uses the serialized effectZen prefab; any other id is looked up among the
            // loaded assets.
            trans = (id == 0) ? effectZen : BattleManager.Asset.BattleEffect(id);
            if (trans != null)
            {
                trans = pool.Spawn(trans);
                // Every spawn starts at twice its size; EffectSpawner's Setup methods may replace
                // this.
                trans.localScale = Vector3.one * 2f;
                effect = trans.GetComponent<EffectController>();
                // Init is called only when the controller is added here.
                if (effect == null)
                {
                    effect = trans.gameObject.AddComponent<EffectController>();
                    effect.Init(id, this);
                }
                // Id 0 draws one order below the other effects (89 against 90).
                int sortOrder = (id == 0) ? 89 : EffectSortOrder;
                effect.Renderer.sortingOrder = sortOrder;
            }
            return effect;
        }

        public void Despawn(Transform instance)
        {
            pool.Despawn(instance);
        }

        /// <summary>
        /// Meant to be stepped like a coroutine; it drives the asset loader by hand and yields once
        /// per loader step.
        /// </summary>
        public IEnumerator Load(int id)
        {
            if (id < MinEffectID)
            {
                yield break;
            }
            else if (BattleManager.Asset.ContainsEffectAsset(id))
            {
                yield break;
            }

            IEnumerator load = BattleManager.Asset.LoadEffect(id);
            while (load.MoveNext())
            {
                yield return null;
            }
            Transform prefab = BattleManager.Asset.BattleEffect(id);
            // Checking for an existing PrefabPool keeps a prefab from being registered twice.
            if (pool.GetPrefabPool(prefab) == null)
            {
                Debug.LogFormat("{0} - {1}", id, prefab);
                PrefabPool prefabPool = new PrefabPool(prefab);
                prefabPool.preloadAmount = 20;
                pool.CreatePrefabPool(prefabPool);
            }
        }
    }
}
