/*
 * Runs UI effect sequences. EffectSetup loads an effect template into effectList, MakeEffectObject
 * clones it as an inactive child, and PlayAnimation shows a clone and removes it once its
 * animation ends. Clones are keyed by effect type name plus a running counter, and PlayAnimation
 * looks them up with a separate counter, so clones must be played in the order they were made.
 * UnloadEffect releases the loaded assets.
 */
using UnityEngine;
using System.Collections;
using AssetLoad;
using System.Collections.Generic;
using System;
using Entity;

namespace Menu
{

    public abstract class UIEffect : MonoBehaviour
    {
        #region Enum

        public enum EffectType
        {
            /// <summary>
            /// Each member's numeric value is passed to EffectAnimation as the asset id in
            /// EffectSetup.
            /// </summary>
            Kira1 = 26,
            Kira2 = 27,
            Kira3 = 28,
            Heart = 29,
            Buff = 16
        }

        #endregion

        #region Member

        protected IEnumerator callback;
        protected IEnumerator elementEffect;
        protected Dictionary<EffectType, GameObject> effectList = new Dictionary<EffectType, GameObject>();
        protected Dictionary<string, GameObject> effectObjectList = new Dictionary<string, GameObject>();
        private Dictionary<EffectType, EffectAnimation> animationList = new Dictionary<EffectType, EffectAnimation>();
        protected int count = 0;
        protected int playCount = 0;
        protected int magnification = 2;

        #endregion

        #region Virtual Method

        public abstract void FirstAnimation();
        public abstract IEnumerator InitSetup(System.Action callback);

        #endregion

        #region EffectStart

        public void EffectStart(System.Collections.IEnumerator callback)
        {
            // Both counters restart so clone keys and playback keys begin at 0 again. callback is
            // assigned after StartCoroutine, which first runs InitSetup up to its first yield.
            count = 0;
            playCount = 0;
            StartCoroutine(InitSetup(FirstAnimation));
            this.callback = callback;
        }

        /// <summary>
        /// Example: clones made as Kira1 then Heart get the keys Kira10 and Heart1. Playing Kira1
        /// then Heart finds both, but playing Heart first looks for Heart0, finds nothing and
        /// leaves playCount unchanged.
        /// </summary>
        protected IEnumerator PlayAnimation(EffectType type, float wait, System.Action callback)
        {
            yield return new WaitForSeconds(wait);

            if (effectObjectList.ContainsKey(type.ToString() + playCount))
            {
                effectObjectList[type.ToString() + playCount].SetActive(true);
                UIUnityRenderer renderer = effectObjectList[type.ToString() + playCount].AddComponent<UIUnityRenderer>();
                renderer.depth = 100;
                renderer.width = renderer.height = 2;
                // Only the latest completion coroutine is kept in elementEffect.
                elementEffect = EffectFinish(effectObjectList[type.ToString() + playCount].GetComponent<Animator>(), () => callback());
                StartCoroutine(elementEffect);
                playCount++;
            }
        }

        /// <summary>
        /// Polls once per frame until layer 0's current state reaches normalizedTime 1 or the
        /// animator is destroyed, then removes the object and calls onComplete.
        /// </summary>
        protected IEnumerator EffectFinish(Animator animator, Action onComplete)
        {
            GameObject obj = animator.gameObject;

            do
            {
                yield return null;
                if (animator == null)
                {
                    break;
                }
            }
            while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1);

            if (obj != null)
            {
                obj.SetActive(false);
                Destroy(obj);
            }
            onComplete();
        }

        public void DestroyEffect(GameObject obj)
        {
            if (obj != null)
            {
                Destroy(obj);
            }
        }

        /// <summary>
        /// Keeps the asset in animationList so UnloadEffect can close it, and stores the object
        /// loaded for animationSize as the template in effectList.
        /// </summary>
        protected IEnumerator EffectSetup(EffectType effectId, string animationSize)
        {
            EffectAnimation asset = new EffectAnimation((int)effectId);
            animationList[effectId] = asset;
            IEnumerator load = asset.LoadBundle();
            while (load.MoveNext()) { yield return null; }

            GameObject obj = asset.LoadObject(animationSize);
            effectList[effectId] = obj;
        }

        protected void MakeEffectObject(GameObject sourceObj, Vector3 position, EffectType type)
        {
            GameObject obj = Instantiate(sourceObj, transform.position, Quaternion.identity) as GameObject;
            obj.name = "Effect" + type.ToString() + count.ToString();
            obj.transform.parent = transform;
            obj.transform.localPosition = position;
            obj.transform.localScale = Vector3.one * magnification;
            obj.SetActive(false);
            effectObjectList[type.ToString() + count.ToString()] = obj;
            count++;
        }

        /// <summary>
        /// LeanTween.cancelAll stops tweens on every object, not only this one, and once the
        /// coroutines are stopped their pending onComplete callbacks never run.
        /// </summary>
        public virtual void SkipEffect()
        {
            LeanTween.cancelAll();
            StopAllCoroutines();
        }

        /// <summary>
        /// Leaves already made clones in effectObjectList.
        /// </summary>
        public void UnloadEffect()
        {
            //メモリ解放
            foreach (EffectAnimation asset in animationList.Values)
            {
                asset.Close();
            }

            animationList.Clear();
            effectList.Clear();
        }

        #endregion

    }
}
