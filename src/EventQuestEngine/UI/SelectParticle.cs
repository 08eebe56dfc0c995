/*
 * Loads a particle effect from an asset bundle and plays it once on request, through the war room
 * select-effect interface. Setup and Clear are coroutines that the caller must drive. Setup loads
 * the bundle, places the effect hidden under this object and keeps its Animator. Clear stops
 * playback, destroys the children and waits for the bundle to close. ShowEffect only stores a
 * PlayEffect iterator, and Update advances it one step per frame.
 */
using System.Collections;
using UnityEngine;
using ISelectEffect = WarRoom.UI.ISelectEffect;
using Effect = AssetLoad.EffectAnimation;

namespace EventQuestEngine.UI
{
    public class SelectParticle : MonoBehaviour, ISelectEffect
    {
        Effect asset;
        Animator animator;
        IEnumerator playEffect;

        private void Update()
        {
            if(playEffect != null && !playEffect.MoveNext())
            {
                playEffect = null;
            }
        }

        public IEnumerator Setup()
        {
            // While an asset is held, a repeated Setup does nothing.
            if(asset != null) yield break;

            asset = new Effect(27);
            {
                // The bundle loader is stepped inside this coroutine, yielding one frame per step
                // until it finishes.
                var loader = asset.LoadBundle();
                while(loader.MoveNext()) yield return null;
            }
            
            var obj = asset.LoadObject("effect_l");
            obj = GameObject.Instantiate(obj) as GameObject;
            obj.transform.SetParent(transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one * 2;
            // A sorting order of 1 draws the effect above renderers left at the default 0.
            obj.GetComponent<Renderer>().sortingOrder = 1;
            obj.SetActive(false);
            animator = obj.GetComponent<Animator>();
        }

        public IEnumerator Clear()
        {
            playEffect = null;
            animator = null;
            foreach(Transform child in transform)
            {
                Destroy(child.gameObject);
            }
            if(asset != null)
            {
                bool closed = false;
                asset.Close(() => closed = true);
                while(!closed) yield return null;
                asset = null;
            }
        }

        public void ShowEffect()
        {
            // A request made while the effect is already playing is ignored; it does not restart
            // the effect.
            if(playEffect == null)
            {
                playEffect = PlayEffect();
            }
        }

        private IEnumerator PlayEffect()
        {
            if(animator == null) yield break;
            animator.gameObject.SetActive(true);
            AnimatorStateInfo info;
            do
            {
                // Yielding before reading gives the animator a frame to start. The loop ends once
                // normalizedTime on layer 0 reaches 1.
                yield return null;
                info = animator.GetCurrentAnimatorStateInfo(0);
            }
            while(info.normalizedTime < 1f);
            animator.gameObject.SetActive(false);
        }
    }
}
