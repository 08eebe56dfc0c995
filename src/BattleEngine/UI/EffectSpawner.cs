/*
 * Places pooled battle effects on players or enemies. Each Spawn overload takes an instance from
 * EffectPool, sets either auto-despawn or a finish callback, and then calls the matching Setup.
 * Player effects are given a target that the controller keeps following, with a scale taken from
 * the fighter's bone scale plus a per-id offset or rotation. Enemy effects are placed once at the
 * enemy's centre with a per-id rotation, scale or height, and Setup gives them no target.
 */
using UnityEngine;

namespace BattleEngine.UI
{
    public class EffectSpawner : MonoBehaviour
    {
        [SerializeField]
        EffectPool pool;
        [SerializeField]
        RectTransform rectTrans;

        public EffectPool Pool { get { return pool; } }
        /// <summary>
        /// The rect of the assigned RectTransform, in that transform's local space.
        /// </summary>
        public Rect FieldRect { get { return rectTrans.rect; } }

        /// <summary>
        /// プレイヤーの表示位置の1体目にスポーンエフェクトをスポーン
        /// </summary>
        public EffectController Spawn(int id, Player player, bool autoDespawn)
        {
            EffectController effect = pool.Spawn(id);
            effect.EnableAutoDespawn(autoDespawn);
            Setup(id, effect, player);
            return effect;
        }
        /// <summary>
        /// プレイヤーの表示位置の1体目にスポーンエフェクトをスポーン
        /// </summary>
        public EffectController Spawn(int id, Player player, System.Action onComplete)
        {
            EffectController effect = pool.Spawn(id);
            effect.SetFinishEvent(onComplete);
            Setup(id, effect, player);
            return effect;
        }


        /// <summary>
        /// Spawns an effect on the player that despawns by itself when it has played.
        /// </summary>
        public EffectController Spawn(int id, Player player)
        {
            // true makes the compiler pick the bool overload, so the effect despawns when its
            // animation ends.
            return Spawn(id, player, true);
        }

        /// <summary>
        /// Spawns an effect on the enemy that despawns by itself when it has played.
        /// </summary>
        public EffectController Spawn(int id, Enemy enemy)
        {
            return Spawn(id, enemy, true);
        }

        public EffectController Spawn(int id, Enemy enemy, bool autoDespawn)
        {
            EffectController effect = pool.Spawn(id);
            if (effect == null)
            {
                // A missing prefab is logged with its id, and null is returned.
                Debug.LogErrorFormat("NoEffectSpawn [{0}]", id);
                return null;
            }
            effect.EnableAutoDespawn(autoDespawn);
            Setup(id, effect, enemy);
            return effect;
        }
        public EffectController Spawn(int id, Enemy enemy, System.Action onComplete)
        {
            EffectController effect = pool.Spawn(id);
            effect.SetFinishEvent(onComplete);
            Setup(id, effect, enemy);
            return effect;
        }


        void Setup(int id, EffectController effect, Player player)
        {
            Transform trans = effect.Transform;
            Transform target = null;
            Vector3 position = Vector3.zero;
            Vector3 scale = trans.localScale;
            Quaternion rotation = trans.rotation;

            // Example: a BoneScale of 1 gives 2.85, so the scale replaces EffectPool's 2 with 2.85
            // and a case 13 effect sits 42.75 units below its target.
            float plScale = player.UIFighter.Bone.BoneScale * 2.85f;
            scale = Vector3.one * plScale;

            // Ids 20 and 23 follow the shadow part; all other ids follow the body part.
            if (id == 20 || id == 23)
            {
                target = player.UIFighter.Bone.ShadowParts;
            }
            else
            {
                target = player.UIFighter.Bone.BodyParts;
            }

            switch (id)
            {
                // Ids 0 and 3 get a random Z roll between 0 and 180 degrees.
                case 0: //Zen
                    float A = Random.Range(0f, 180f);
                    rotation = Quaternion.Euler(0f, 0f, A);
                    break;
                case 3:
                    float B = Random.Range(0f, 180f);
                    rotation = Quaternion.Euler(0f, 0f, B);
                    break;
                // Unlike the enemy version, ids 4, 5 and 7 turn 180 degrees around Y, with a
                // random Z tilt of up to 90 for id 4 and ±10 for ids 5 and 7.
                case 4:
                    float C = Random.Range(0f, -90f);
                    rotation = Quaternion.Euler(0f, 180f, C);
                    break;
                case 5:
                case 7:
                    float D = Random.Range(-10f, 10f);
                    rotation = Quaternion.Euler(0f, 180f, D);
                    break;
                case 13:
                    // position is the offset that TargetPosition adds in local space, scaled along
                    // with the fighter.
                    position.y = -15f * plScale;
                    break;
                case 18://自分に使われたとき
                case 19://自分に使われたとき
                    position.x = -25f * plScale;
                    break;
                case 20:
                    position.y = 25f * plScale;
                    break;
                case 22:
                    // Id 22 multiplies the bone-based scale by 1.5.
                    scale *= 1.5f;
                    break;
                case 23:
                    position.y = 3f * plScale;
                    break;
            }

            // SetTarget snaps to the target at once, and the controller then follows it every
            // frame.
            effect.SetTarget(target, position);
            trans.localScale = scale;
            trans.rotation = rotation;
        }

        void Setup(int id, EffectController effect, Enemy enemy)
        {
            Transform trans = effect.Transform;
            // The world centre is set first and then read back as a local position, so the per-id
            // height below works in parent space.
            trans.position = enemy.UIAdversarial.CenterPosition;
            Vector3 localPos = trans.localPosition;
            Vector3 scale = trans.localScale;
            Quaternion rotation = trans.rotation;

            switch (id)
            {
                case 0:
                    float A = Random.Range(0f, 180f);
                    rotation = Quaternion.Euler(0f, 0f, A);
                    break;
                case 3:
                    float B = Random.Range(0f, 180f);
                    rotation = Quaternion.Euler(0f, 0f, B);
                    break;
                case 4:
                    float C = Random.Range(0f, -90f);
                    rotation = Quaternion.Euler(0f, 0f, C);
                    break;
                case 5:
                case 7:
                    float D = Random.Range(-10f, 10f);
                    rotation = Quaternion.Euler(0f, 0f, D);
                    break;
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                    // Ids 8 to 12 and 21 replace the scale with 3; other ids keep EffectPool's 2.
                    scale = Vector3.one * 3f;
                    break;
                case 21:
                    scale = Vector3.one * 3f;
                    break;
                case 25:
                    // Id 25 sits 130 units above the enemy transform's local Y, ignoring the
                    // centre's height. For example, an enemy at local Y -200 puts the effect at
                    // -70, drawn five times its size.
                    localPos.y = enemy.UIAdversarial.Transform.localPosition.y;
                    localPos.y += 130f;
                    scale = Vector3.one * 5f;
                    break;
            }

            trans.localPosition = localPos;
            trans.localScale = scale;
            trans.rotation = rotation;
        }
    }
}
