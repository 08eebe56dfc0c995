/*
 * Plays the purchase cut-in: a character image, an eye close-up and optional voice lines, driven
 * by the animator layers "Character" and "Eyeup". Show stores the result's ids, positions and
 * textures the images, and starts the AnimeTileline iterator. Update advances it once per frame.
 * When the iterator ends, Update calls the finish callback once, stops any voice and deactivates
 * the object. The timeline has three phases: before the line, after the line, and the flash. Each
 * phase ends when its animation state completes and its voice stops, or early when OnSkip is used.
 */
#pragma warning disable 168
#pragma warning disable 219

using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Nordatro.Sound;
using Model;

namespace ShopEngine.UI
{

    public class BuyCutin : MonoBehaviour
    {
        [SerializeField]
        private Animator   animator = null;
        [SerializeField]
        private RawImage   charaImage = null;
        [SerializeField]
        private RawImage   eyeupImage = null;
        [SerializeField]
        private RectTransform charaPos = null;
        [SerializeField]
        private RectTransform eyeupPos = null;

        private bool skip;
        private int  characterLayer;
        private int  eyeupLayer;

        private int voiceAssetId;
        private int beforeAudioId;
        private int afterAudioId;

        private Action onFinish;
        private ISoundPlayer beforeSound;
        private ISoundPlayer  afterSound;
        private IEnumerator timeline;


        /// MonoBehaviour /////////////////////////////////////////////////////

        private void Awake()
        {
            // The layer indices are looked up once and reused for every Play and state query.
            characterLayer = animator.GetLayerIndex("Character");
            eyeupLayer     = animator.GetLayerIndex("Eyeup");
        }

        private void Update()
        {
            if (timeline != null && timeline.MoveNext() == false)
                timeline = null;

            // This also runs when the object is active with no timeline started, closing it on the
            // next frame.
            if (timeline == null)
			{
				EventFinish();
                StopBeforeVoice();
                StopAfterVoice();
                SetActive(false);
			}
        }

        /// BuyCutin public method ////////////////////////////////////////////

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(BuyResult result, Action finish)
        {
            SetActive(true);

            onFinish = finish;

            // A voice plays only if its audio id is positive, so 0 means that line has no voice.
            voiceAssetId   = result.voice_asset_id;
            beforeAudioId  = result.voice_audio1_id;
            afterAudioId   = result.voice_audio2_id;

            // 座標反映
            Vector2 chara = new Vector2(result.character_x, result.character_y);
            // The eye close-up only takes a vertical offset, and its x is always 0.
            Vector2 eyeup = new Vector2(0.0f,               result.eyeup_y);
            charaPos.anchoredPosition = chara;
            eyeupPos.anchoredPosition = eyeup;

            // 目アップ適用
            eyeupImage.texture = ShopManager.Asset.GetResultEyeup();
            eyeupImage.SetNativeSize();

            // 立ち絵適用
            charaImage.texture = ShopManager.Asset.GetResultBefore();
            charaImage.SetNativeSize();

            // アニメーション
            timeline = AnimeTileline();
        }

        private IEnumerator AnimeTileline()
        {
            float time;
            bool  sound;
            bool  loop;

            // セリフ前 //////////////////////////////////////////////////////

            time = 0.0f;
            sound = false;
            loop = true;
            // skip is reset at the start of each phase, so one skip only shortens the phase that
            // is running.
            skip = false;

            while (loop)
            {
                // time is the character layer's normalized time from the last frame. Because it
                // starts at 0, a skip is honoured only after the current state passes 0.1, and
                // never before the first yield.
                if (skip && 0.1f < time)
                {
                    // Playing at normalized time 1.0 jumps the eye layer straight to the end of
                    // "finish".
                    animator.Play("finish", eyeupLayer, 1.0f);
                    animator.Play("after", characterLayer);
                    ChangeFace();
                    break;
                }

                yield return null;

                sound = beforeSound != null && beforeSound.IsPlaying;

                AnimatorStateInfo info;

                info = animator.GetCurrentAnimatorStateInfo(characterLayer);
                time = info.normalizedTime;
                // The phase continues while the character is still in "before", or while the
                // before voice is playing.
                loop = info.IsName("before") || sound;

                info = animator.GetCurrentAnimatorStateInfo(eyeupLayer);
                // The switch to "after" happens only when the eye cut-in has played through and no
                // voice is playing. Once the character layer leaves "before", loop turns false on
                // a later frame.
                if (!sound && info.IsName("cutin") && 1.0f < info.normalizedTime)
                {
                    animator.Play("finish", eyeupLayer);
                    animator.Play("after",  characterLayer);
                    ChangeFace();
                }
            }

            // セリフ後 //////////////////////////////////////////////////////

            time = 0.0f;
            loop = true;
            skip = false;

            while (loop)
            {
                if (skip && 0.1f < time)
                {
                    // Skipping here jumps to the end of "flash". The flash phase then ends on its
                    // first check.
                    animator.Play("flash", characterLayer, 1.0f);
                    break;
                }

                yield return null;

                sound = afterSound != null && afterSound.IsPlaying;

                AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(characterLayer);
                time = info.normalizedTime;
                // Examples: "after" at 0.6 continues. At 1.0 with the voice still playing it
                // continues. At 1.0 with no voice the phase ends and the flash starts.
                loop = (info.IsName("after") && time < 1.0f) || sound;

                // アニメーション終了
                if (!loop)
                {
                    // フラッシュ開始
                    animator.Play("flash", characterLayer);
                }
            }

            // フラッシュ //////////////////////////////////////////////////////

            time = 0.0f;
            loop = true;
            skip = false;

            while (loop)
            {
                if (skip && 0.1f < time)
                {
                    animator.Play("flash", characterLayer, 1.0f);
                    break;
                }

                yield return null;

                AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(characterLayer);
                time = info.normalizedTime;
                // The flash phase ends when "flash" reaches its end or when the character layer
                // leaves it.
                loop = info.IsName("flash") && info.normalizedTime < 1.0f;
            }
        }

        public void ChangeFace()
        {
            // The character is switched to the after-purchase texture and resized to it.
            charaImage.texture = ShopManager.Asset.GetResultAfter();
            charaImage.SetNativeSize();
        }

        // before再生
        public void PlayBeforeVoice()
        {
			// Both voices are stopped first, so only one line plays at a time.
			StopBeforeVoice();
            StopAfterVoice();

            if (0 < beforeAudioId)
            {
                // The dispose callback clears the field, so later IsPlaying checks do not use a
                // finished player.
                beforeSound = SoundController.PlaySystemVoice(voiceAssetId, beforeAudioId, true, onDespose: _ =>
                {
                    beforeSound = null;
                });
            }
        }

		// before停止
		private void StopBeforeVoice()
		{
			// A player that has already stopped is left alone. Its dispose callback clears the
			// reference instead.
			if (beforeSound != null && beforeSound.IsPlaying)
            {
				beforeSound.Stop();
                beforeSound = null;
			}
		}

		// after再生
		public void PlayAfterVoice()
		{
			StopBeforeVoice();
            StopAfterVoice();

            if (0 < afterAudioId)
            {
                afterSound = SoundController.PlaySystemVoice(voiceAssetId, afterAudioId, true, onDespose: _ =>
                {
                    afterSound = null;
                });
            }
		}

		// after停止
		private void StopAfterVoice()
		{
            if (afterSound != null && afterSound.IsPlaying)
			{
                afterSound.Stop();
                afterSound = null;
			}
		}

        /// BuyCutin event ////////////////////////////////////////////////////

        public void EventEyeup()
        {
            animator.Play("cutin", eyeupLayer);
        }

        public void EventFinish()
        {
            // The callback is cleared after one call, so Update's repeated EventFinish calls
            // invoke it once.
            if (onFinish != null)
            {
                onFinish();
                onFinish = null;
            }
        }

        public void OnSkip()
        {
            // Read by the timeline only after the current state passes 0.1 in normalized time.
            skip = true;
        }
    }
}
