/*
 * Plays the repair cutscene: three stand images, an intro, a skippable Repair animation and an
 * outro, then the finish callback. Show builds the Effect enumerator, which Update steps once per
 * frame. OnSkip nudges the Repair animation forward and may spawn a heart sprite with a random
 * weapon voice, while AllSkip jumps straight to its end. Heart sprites live under effectRoot and
 * are destroyed when their animation ends or when the object is disabled.
 */
using Nordatro;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Hospital.UI
{
    public class RepairEffect : MonoBehaviour
    {
        [SerializeField]
        Animator animator;
        [SerializeField]
        RawImage ridyImage;
        [SerializeField]
        RawImage cranImage;
        [SerializeField]
        RawImage girlImage;
        [SerializeField]
        RectTransform effectRoot;
        //-------------------------------------
        IEnumerator effect;
        int weaponId;
        int voiceId;
        bool tapSkip;
        /// <summary>
        /// Skip requests from input, consumed on the next pass of the Repair loop.
        /// </summary>
        bool allSkip;

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(int id, bool lost, Action onFinish)
        {
            SetActive(true);
            weaponId = id;
            // Voice id 3 for a lost weapon and 30 otherwise, used by PlayRecoveryVoice.
            voiceId = lost ? 3 : 30;
            effect = Effect(onFinish);
            HospitalAsset asset = HospitalManager.Asset;
            ridyImage.texture = asset.StandRidy;
            ridyImage.SetNativeSize();
            cranImage.texture = asset.StandCran;
            cranImage.SetNativeSize();
            girlImage.texture = asset.DamageWeapon.TryGetTexture();
            girlImage.SetNativeSize();
        }

        public void PlayRecoveryVoice()
        {
            WeaponVoice.Play(weaponId, voiceId, false, 0, null, null);
        }

        public void PlayRepairVoice()
        {
            MenuVoice.Play("fast_repair");
        }

        void Update()
        {
            if (effect != null && !effect.MoveNext())
            {
                effect = null;
            }
        }

        IEnumerator Effect(Action onFinish)
        {
            AnimatorStateInfo info;
            // Waits at least one frame, then for as long as the In state is still playing; the
            // loop also ends as soon as the animator is in any other state.
            do
            {
                yield return null;
                info = animator.GetCurrentAnimatorStateInfo(0);
            }
            while (info.IsName("In") && info.normalizedTime < 1f);
            //---------------------------------
            TapEffect.SetActive(false);
            animator.Play("Repair");
            // Taps made during the intro are discarded so they do not skip into the Repair
            // animation.
            allSkip = tapSkip = false;
            do
            {
                if (allSkip)
                {   //最後まで飛ばす
                    // Jumping to normalized time 1 makes the loop condition fail on the next
                    // check.
                    animator.Play("Repair", 0, 1f);
                    allSkip = false;
                }
                else if (tapSkip)
                {   //タップで少し進める
                    info = animator.GetCurrentAnimatorStateInfo(0);
                    // Each tap advances 0.15 of the animation's length, capped at the end: 0.5
                    // becomes 0.65 and 0.9 becomes 1.
                    animator.Play("Repair", 0, Mathf.Clamp01(info.normalizedTime + 0.15f));
                    tapSkip = false;
                }
                yield return null;
                info = animator.GetCurrentAnimatorStateInfo(0);
            }
            while (info.IsName("Repair") && info.normalizedTime < 1f);
            //---------------------------------
            TapEffect.SetActive(true);
            animator.Play("Out");
            do
            {
                yield return null;
                info = animator.GetCurrentAnimatorStateInfo(0);
            }
            while (info.IsName("Out") && info.normalizedTime < 1f);
            // Runs once, after the Out state ends.
            if (onFinish != null) onFinish();
        }

        public void SetStandWeapon()
        {
            girlImage.texture = HospitalManager.Asset.StandWeapon.TryGetTexture();
            girlImage.SetNativeSize();
        }

        public void AllSkip()
        {
            allSkip = true;
        }

        public void OnSkip()
        {
            tapSkip = true;
            // A heart is spawned only when TapEffect.effectEnabled is false.
            if (!TapEffect.effectEnabled)
            {
                GameObject heart = HospitalManager.Asset.HeartEffect;
                if (heart == null)
                {
                    return;
                }
                heart = Instantiate(heart);
                Transform trans = heart.transform;
                trans.SetParent(effectRoot);
                // Scaled up three times under effectRoot and placed at the last UI camera hit
                // point.
                trans.localScale = Vector3.one * 3f;
                trans.position = UICamera.lastHit.point;
                Canvas canvas = effectRoot.GetComponentInParent<Canvas>();
                SpriteRenderer sprite = trans.GetComponent<SpriteRenderer>();
                sprite.sortingLayerID = canvas.sortingLayerID;
                // Sorting one above the canvas draws the sprite in front of the UI it sits on.
                sprite.sortingOrder = canvas.sortingOrder + 1;
                Animator heartAnimator = trans.GetComponent<Animator>();
                StartCoroutine(EffectFinish(heartAnimator));
            }
        }

        IEnumerator EffectFinish(Animator effectAnimator)
        {
            // Random.Range with int arguments excludes the maximum, so the voice id is 18 or 19.
            WeaponVoice.Play(weaponId, UnityEngine.Random.Range(18, 20), false, 0, null, null);
            AnimatorStateInfo info;
            do
            {
                yield return null;
                info = effectAnimator.GetCurrentAnimatorStateInfo(0);
            }
            while (info.normalizedTime < 1f);
            // Reached after one full pass of the heart animation, when the heart is removed.
            effectAnimator.gameObject.SetActive(false);
            Destroy(effectAnimator.gameObject);
        }

        /// <summary>
        /// Coroutines stop when the object is deactivated, so hearts still playing would never
        /// reach EffectFinish's Destroy; every child of effectRoot is removed here instead.
        /// </summary>
        void OnDisable()
        {
            foreach (Transform child in effectRoot)
            {
                child.gameObject.SetActive(false);
                Destroy(child.gameObject);
            }
        }
    }
}
