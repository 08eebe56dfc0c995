/*
 * Rides on a pooled effect instance to keep it pinned to a target transform and to notice when its
 * animation ends. Init must run first, since it caches the transform, Animator, Renderer and
 * owning EffectPool that the other members use. Each frame Update reapplies the target position.
 * When a finish callback or auto-despawn is set, Update waits until layer 0 is out of any
 * transition and past the end of its current state, then fires the callback once and despawns if
 * asked. Despawn clears the callback, flag and target before returning the instance.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// SpawnPoolに登録するツール
/// </summary>
namespace BattleEngine.UI
{
    public class EffectController : MonoBehaviour
    {
        [SerializeField]
        Transform _target;
        [SerializeField]
        Vector3 _position;
        Transform _transform;
        public Transform Transform { get { return _transform; } }

        /// <summary>
        /// スポーンプール上のID
        /// </summary>
        public int EffectId { get; private set; }
        /// <summary>
        /// エフェクト登録用
        /// </summary>
        EffectPool pool;
        /// <summary>
        /// Animationコンポーネント格納用
        /// </summary>
        public Animator Animator { get; private set; }
        /// <summary>
        /// ソートオーダー変更用
        /// </summary>
        public Renderer Renderer { get; private set; }
        /// <summary>
        /// エフェクト終了時呼ばれる
        /// </summary>
        System.Action onFinish;
        /// <summary>
        /// エフェクト終了時に自動でデスポーンを呼ぶフラグ
        /// </summary>
        bool autoDespawn;

        /// <summary>
        /// エフェクト用情報を登録する
        /// </summary>
        public void Init(int id, EffectPool pool)
        {
            this.pool = pool;
            // Transform stays null until this runs.
            _transform = base.transform;
            Animator = GetComponent<Animator>();
            Renderer = GetComponent<Renderer>();
        }

        public void SetTarget(Transform target, Vector3 position)
        {
            _target = target;
            _position = position;
            TargetPosition();
        }
        /// <summary>
        /// Snaps to the target's world position, then adds the offset in local space. With no
        /// target, the position is left as it is.
        /// </summary>
        public void TargetPosition()
        {
            if (_target != null)
            {
                _transform.position = _target.position;
                _transform.localPosition += _position;
            }
        }

        public void EnableAutoDespawn(bool value)
        {
            autoDespawn = value;
        }
        public void SetFinishEvent(System.Action action)
        {
            onFinish = action;
        }
        /// <summary>
        /// Following the target happens every frame, even when no finish handling is set.
        /// </summary>
        void Update()
        {
            TargetPosition();

            if (autoDespawn || onFinish != null)
            {
                // With no layers, the effect counts as finished at once, so the callback and
                // despawn happen on the first such frame.
                if (0 < Animator.layerCount)
                {
                    if (Animator.IsInTransition(0))
                    {
                        return;
                    }
                    // normalizedTime reaches 1 at the end of one pass through the state; below
                    // that the effect is still playing.
                    if (Animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
                    {
                        return;
                    }
                }

                if (onFinish != null)
                {
                    onFinish();
                    // Cleared after the call so it fires only once.
                    onFinish = null;
                }
                if (autoDespawn)
                {
                    Despawn();
                }
            }
        }
        /// <summary>
        /// Clearing state before returning to the pool stops a reused instance from following an
        /// old target or firing a stale callback.
        /// </summary>
        public void Despawn()
        {
            autoDespawn = false;
            onFinish = null;
            _target = null;
            pool.Despawn(_transform);
        }
    }
}
