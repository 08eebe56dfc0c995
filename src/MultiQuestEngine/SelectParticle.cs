/*
 * Selection particle effect. Setup loads the effect bundle once, instantiates the effect as an
 * inactive child at twice its scale, and keeps a reference to its Animator. ShowEffect creates a
 * playback iterator, which Update advances once per frame: the effect is shown until its animation
 * completes and is then hidden. Clear stops playback, destroys the children and waits for the
 * bundle to close. Setup must finish before ShowEffect, or the playback ends at once because the
 * animator is null.
 */
using UnityEngine;
using ISelectEffect = WarRoom.UI.ISelectEffect;
using System.Collections;
using Nordatro;
using AssetLoad;
using EventQuestEngine.UI;

namespace MultiQuestEngine
{
    /// <summary>
    /// クエスト出した時につくパーティクル.
    /// </summary>
    public class SelectParticle : MonoBehaviour, ISelectEffect
    {
        /// <summary>エフェクト素材.</summary>
        private EffectAnimation asset;

        /// <summary>アニメーター.</summary>
        private Animator animator;

        /// <summary>クエストへボタン押下時の再生イテレーター.</summary>
        private IEnumerator playEffect;

        private void Update()
        {
            if (this.playEffect != null)
            {
                if (this.playEffect.MoveNext() == false)
                {
                    this.playEffect = null;
                }
            }
        }

        /// <summary>エフェクト読み込み.</summary>
        public IEnumerator Setup()
        {
            // While the asset is held, another Setup returns immediately; only Clear resets it so
            // the effect loads again.
            if (asset != null)
            {
                yield break;
            }

            const int ASSET_ID = 27;
            this.asset = new EffectAnimation(ASSET_ID);
            IEnumerator iter = asset.LoadBundle();
            while (iter.MoveNext()) yield return null;

            var obj = asset.LoadObject("effect_l");
            obj = Instantiate(obj);
            obj.transform.SetParent(this.transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one * 2.0f;
            // Sorting order 1 draws the effect above renderers at the default order 0 in the same
            // sorting layer.
            obj.GetComponent<Renderer>().sortingOrder = 1;
            obj.SetActive(false);
            this.animator = obj.GetComponent<Animator>();
        }

        /// <summary>エフェクト削除.</summary>
        public IEnumerator Clear()
        {
            // Playback is dropped first, so Update stops touching the animator whose object is
            // destroyed below.
            this.playEffect = null;
            this.animator = null;

            foreach (Transform trans in this.transform)
            {
                Destroy(trans.gameObject);
            }

            if (this.asset != null)
            {
                // The close is asynchronous; the callback sets the flag, and this coroutine yields
                // frame by frame until that happens.
                bool closed = false;
                this.asset.Close(() => closed = true);
                while (closed == false)
                {
                    yield return null;
                }
                this.asset = null;
            }
        }

        /// <summary>エフェクト表示.</summary>
        public void ShowEffect()
        {
            // Calls made while an effect is playing are ignored, so repeated taps do not restart
            // the animation.
            if (this.playEffect == null)
            {
                this.playEffect = this.PlayEffect();
            }
        }

        /// <summary>クエストへボタン押下時の再生.</summary>
        private IEnumerator PlayEffect()
        {
            if (this.animator == null)
            {
                yield break;
            }

            this.animator.gameObject.SetActive(true);
            AnimatorStateInfo info;
            // The loop yields at least one frame before reading the state, then waits until
            // normalizedTime reaches 1, which is the end of the first pass through the current
            // state.
            do
            {
                yield return null;
                info = this.animator.GetCurrentAnimatorStateInfo(0);
            }
            while (info.normalizedTime < 1.0f);
            this.animator.gameObject.SetActive(false);
        }
    }
}
