/*
 * Takes taps during the speed-repair effect and fills a gauge. EffectSetup loads the Heart effect
 * template, which each accepted tap clones at the hit point. While active, Update adds 0.001 to
 * the gauge and to makenGirl's grey level every frame and advances the tap timer. Each tap made
 * while the gauge is below full adds 0.12 and sets the grey level to the fill amount. WeaponId
 * selects the voice played on a tap.
 */
using UnityEngine;
using System.Collections;
using System;
using AssetLoad;
using Nordatro;

namespace RepairEngine
{
    public class SpeedRepairReceiver : MonoBehaviour
    {
        public enum EffectType
        {
            Buff = 16,
            Heart = 29,
            Kira1 = 26,
            Kira2 = 27,
            Kira3 = 28,
        }

        [SerializeField] private UITexture makenGirl = null;
        public UISprite gauge;
        private int magnification = 3;
        private int weaponId;
        public int WeaponId { get { return weaponId; } set { weaponId = value; } }

        private float timer;
        private GameObject obj;

        /// <summary>
        /// エフェクトのアセットバンドル取得
        /// </summary>
        /// <returns>コルーチン</returns>
        public IEnumerator EffectSetup()
        {
            var asset = new EffectAnimation((int)EffectType.Heart);
            var load = asset.LoadBundle();

            // Steps the load enumerator by hand, one step per frame, until it is done.
            while (load.MoveNext())
            {
                yield return null;
            }

            obj = asset.LoadObject("effect_m");
            // Kept hidden as the template that SpawnEffect clones.
            obj.SetActive(false);
        }

        private float colorValue;

        // 毎フレーム呼ばれます
        void Update()
        {
            timer += Time.deltaTime;
            // ゲージが増えていく
            gauge.fillAmount += 0.001f;
            // 色も増えていく
            colorValue = makenGirl.color.r;
            colorValue += 0.001f;
            makenGirl.color = new Color(colorValue, colorValue, colorValue);
        }
        void OnClick()
        {
            // タップしたときにゲージが溜まるかどうか
            if (gauge.fillAmount < 1f)
            {
                // 連続タップを防止
                if (timer> 0.5f)
                {
                    if (!SingletonMonoBehaviour<RepairMaker>.Instance.IsLost)
                    {
                        SpawnEffect();
                        // Stops the current voice before playing tap voice 18 or 19, since the
                        // upper bound is exclusive.
                        SoundController.StopVoice(-1, -1);
                        Nordatro.WeaponVoice.Play(weaponId, UnityEngine.Random.Range(18, 20));
                    }
                    timer = 0f;
                }

                gauge.fillAmount += 0.12f;
                float c = gauge.fillAmount;
                makenGirl.color = new Color(c, c, c);
                
            }
        }

        /// <summary>
        /// タップしたときにエフェクトを出す
        /// </summary>
        private void SpawnEffect()
        {
            // The clone is parented to the receiver, placed at the last UI raycast hit, and scaled
            // by magnification (3).
            var point = UICamera.lastHit.point;
            var effectObject = Instantiate(obj, transform.position, Quaternion.identity) as GameObject;

            effectObject.SetActive(false);
            effectObject.transform.parent = transform;
            effectObject.transform.position = point;
            effectObject.transform.localScale = Vector3.one * magnification;

            var renderer = effectObject.AddComponent<UIUnityRenderer>();
            renderer.depth = 100;
            renderer.width = renderer.height = 2;

            effectObject.SetActive(true);
            StartCoroutine(EffectFinish(effectObject.GetComponent<Animator>(), () => {}));
        }

        /// <summary>
        /// エフェクトの終了処理
        /// </summary>
        private IEnumerator EffectFinish(Animator animator, Action onComplete)
        {
            AnimatorStateInfo info;

            // Yields first so the animator has played at least one frame, then waits until layer
            // 0's normalized time reaches 1 before destroying the clone.
            do
            {
                yield return null;
                info = animator.GetCurrentAnimatorStateInfo(0);
            } while (info.normalizedTime < 1f);

            animator.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(animator.gameObject);
            onComplete();
        }
    }
}
