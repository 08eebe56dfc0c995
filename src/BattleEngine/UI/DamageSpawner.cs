/*
 * Spawns pooled floating combat labels (miss, attack, break, guard, heal and support) on a UI
 * canvas and animates each one in. Every Text label goes through SpawnLabel with its own prefab.
 * SpawnMiss animates an Image and sets a plain local position instead of anchors. Each Global
 * variant converts a world position into this object's local space and then calls its local twin.
 * Every label starts transparent, fades in while rising 20 units over 0.8 seconds, and goes back
 * to the pool when its DOTween sequence completes, so the returned component belongs to the pool
 * again after that time.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using DG.Tweening;

namespace BattleEngine.UI
{
    public class DamageSpawner : MonoBehaviour
    {
        [SerializeField]
        SpawnPool pool;
        [SerializeField, Space(5)]
        Transform missPrefab;
        [SerializeField]
        Transform attackNormalPrefab;
        [SerializeField]
        Transform attackStrongPrefab;
        [SerializeField]
        Transform attackStrongRedPrefab;
        [SerializeField]
        Transform attackWeakPrefab;
        [SerializeField]
        Transform breakNormalPrefab;
        [SerializeField]
        Transform breakStrongPrefab;
        [SerializeField]
        Transform breakWeakPrefab;
        [SerializeField]
        Transform guardPrefab;
        [SerializeField]
        Transform healPrefab;
        [SerializeField]
        Transform supportPrefab;

        /// <summary>
        /// Filled on first read of Transform, so the Global conversions reuse one cached reference.
        /// </summary>
        Transform _transform;
        public Transform Transform { get { return _transform ?? (_transform = transform); } }

        /// <summary>
        /// scale multiplies all three axes alike; the default of 1 keeps the prefab's unit size.
        /// </summary>
        public Image SpawnMiss(Vector3 pos, float scale = 1f)
        {
            Transform trans = pool.Spawn(missPrefab);
            trans.localScale = Vector3.one * scale;
            trans.localPosition = pos;
            // Moving the label to the end of its parent's children draws it over labels spawned
            // earlier.
            trans.SetAsLastSibling();

            Image label = trans.GetComponent<Image>();
            // A reused pooled instance ends its last run fully opaque, so alpha is reset to 0 for
            // the fade to start from invisible.
            label.color = new Color(1f, 1f, 1f, 0f);
            const float Time = 0.8f;

            // Join runs the rise alongside the fade, so the whole sequence lasts 0.8 seconds; a
            // miss spawned at y = 100 ends at y = 120.
            DG.Tweening.Sequence seq = DOTween.Sequence();
            seq.Append(label.DOFade(1f, Time).SetEase(Nordatro.Curve.SpawnAlphaEase));
            seq.Join(trans.DOLocalMoveY(pos.y + 20f, Time).SetEase(Nordatro.Curve.SpawnMoveEase));
            // Completion hands the instance back to the pool, so changes made to the returned
            // Image only matter until then.
            seq.OnComplete(() =>
            {
                pool.Despawn(trans);
            });
            seq.Play();
            return label;
        }
        /// <summary>
        /// Takes a world position; InverseTransformPoint maps it into this spawner's local space
        /// before the local variant runs.
        /// </summary>
        public Text GlobalSpawnAttackNormal(Vector3 pos)
        {
            return SpawnAttackNormal(Transform.InverseTransformPoint(pos));
        }
        /// <summary>
        /// pos is the anchored position, measured from the bottom-centre anchor that SpawnLabel
        /// sets.
        /// </summary>
        public Text SpawnAttackNormal(Vector3 pos)
        {
            return SpawnLabel(attackNormalPrefab, pos);
        }

        public Text GlobalSpawnAttackStrong(Vector3 pos)
        {
            return SpawnAttackStrong(Transform.InverseTransformPoint(pos));
        }
        public Text SpawnAttackStrong(Vector3 pos)
        {
            return SpawnLabel(attackStrongPrefab, pos);
        }

        public Text GlobalSpawnAttackStrongRed(Vector3 pos)
        {
            return SpawnAttackStrongRed(Transform.InverseTransformPoint(pos));
        }
        public Text SpawnAttackStrongRed(Vector3 pos)
        {
            return SpawnLabel(attackStrongRedPrefab, pos);
        }
        public Text GlobalSpawnAttackWeak(Vector3 pos)
        {
            return SpawnAttackWeak(Transform.InverseTransformPoint(pos));
        }
        public Text SpawnAttackWeak(Vector3 pos)
        {
            return SpawnLabel(attackWeakPrefab, pos);
        }

        public Text GlobalSpawnBreakNormal(Vector3 pos)
        {
            return SpawnBreakNormal(Transform.InverseTransformPoint(pos));
        }
        public Text SpawnBreakNormal(Vector3 pos)
        {
            return SpawnLabel(breakNormalPrefab, pos);
        }
        public Text GlobalSpawnBreakStrong(Vector3 pos)
        {
            return SpawnBreakStrong(Transform.InverseTransformPoint(pos));
        }
        public Text SpawnBreakStrong(Vector3 pos)
        {
            return SpawnLabel(breakStrongPrefab, pos);
        }
        public Text GlobalSpawnBreakWeak(Vector3 pos)
        {
            return SpawnBreakWeak(Transform.InverseTransformPoint(pos));
        }
        public Text SpawnBreakWeak(Vector3 pos)
        {
            return SpawnLabel(breakWeakPrefab, pos);
        }

        public Text GlobalSpawnGuard(Vector3 pos)
        {
            return SpawnGuard(Transform.InverseTransformPoint(pos));
        }
        public Text SpawnGuard(Vector3 pos)
        {
            return SpawnLabel(guardPrefab, pos);
        }

        public Text GlobalSpawnHeal(Vector3 pos)
        {
            return SpawnHeal(Transform.InverseTransformPoint(pos));
        }
        public Text SpawnHeal(Vector3 pos)
        {
            return SpawnLabel(healPrefab, pos);
        }
        public Text GlobalSpawnSupport(Vector3 pos)
        {
            return SpawnSupport(Transform.InverseTransformPoint(pos));
        }
        public Text SpawnSupport(Vector3 pos)
        {
            return SpawnLabel(supportPrefab, pos);
        }

        /// <summary>
        /// Shared body of every Text label spawn; the prefab's root must be a RectTransform
        /// carrying a Text component.
        /// </summary>
        Text SpawnLabel(Transform prefab, Vector3 pos)
        {
            RectTransform trans = pool.Spawn(prefab) as RectTransform;
            // Both anchors at (0.5, 0) pin the label to its parent's bottom centre, so pos is an
            // offset from that point.
            trans.anchorMax = new Vector2(0.5f, 0f);
            trans.anchorMin = trans.anchorMax;
            trans.anchoredPosition = pos;
            // Scale is reset so every label shows at unit size, whatever the instance was left at.
            trans.localScale = Vector3.one;

            Text label = trans.GetComponent<Text>();
            label.color = new Color(1f, 1f, 1f, 0f);
            const float Time = 0.8f;

            DG.Tweening.Sequence seq = DOTween.Sequence();
            seq.Append(label.DOFade(1f, Time).SetEase(Nordatro.Curve.SpawnAlphaEase));
            // Unlike SpawnMiss, the rise uses DOTween's default ease; it still tweens local Y to
            // pos.y + 20 in step with the fade.
            seq.Join(trans.DOLocalMoveY(pos.y + 20f, Time));
            seq.OnComplete(() =>
            {
                pool.Despawn(trans);
            });
            seq.Play();

            return label;
        }
    }
}
