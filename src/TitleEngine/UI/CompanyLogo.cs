using UnityEngine;
using System.Collections;

namespace TitleEngine.UI {
	public class CompanyLogo : MonoBehaviour {
		[SerializeField] Animator animator;
		[SerializeField] UnityEngine.UI.RawImage logoImage;

		/// <summary>
		/// The title call waits this long after the logo starts showing, as the older title call did.
		/// </summary>
		const float VoiceDelay = 0.8f;

		Model.LoginResult_Voice[] voices;
		bool playing;
		bool voicePlayed;
		float showTime;

		/// <summary>
		/// True while the Show animation has not yet played through.
		/// </summary>
		public bool IsShow {
			get {
				var info = this.animator.GetCurrentAnimatorStateInfo(0);
				return playing && info.IsName("Show") && info.normalizedTime <= 1f;
			}
		}

		/// <summary>
		/// True once the Show animation has played past one full cycle.
		/// </summary>
		public bool IsFinished {
			get {
				var info = this.animator.GetCurrentAnimatorStateInfo(0);
				return playing && info.IsName("Show") && 1f < info.normalizedTime;
			}
		}

		/// <summary>
		/// The title call played while the logo shows; one of them is picked at random.
		/// </summary>
		public void SetVoice(Model.LoginResult_Voice[] voices) {
			this.voices = voices;
		}

		public void PlayShow() {
			this.animator.Play("Show");
			playing = true;
			voicePlayed = false;
			showTime = Time.timeSinceLevelLoad;
		}

		/// <summary>
		/// Jumps the Show animation to its end; the title call still plays if it has not yet.
		/// </summary>
		public void SkipShow() {
			this.animator.Play("Show", 0, 1f);
			PlayVoice();
		}

		void Update() {
			if (playing && !voicePlayed && showTime + VoiceDelay <= Time.timeSinceLevelLoad) {
				PlayVoice();
			}
		}

		void PlayVoice() {
			if (voicePlayed) return;
			voicePlayed = true;
			if (voices == null || voices.Length == 0) return;
			var voice = voices[Random.Range(0, voices.Length)];
			Nordatro.SoundController.PlayVoice(voice.voice_asset_id, voice.voice_id);
		}

		public void SetActive(bool value) {
			this.gameObject.SetActive(value);
		}

		public void SetTexture(Texture2D texture) {
			logoImage.texture = texture;
		}

        public IEnumerator Play() {
            this.animator.Play("Show");
            var info = this.animator.GetCurrentAnimatorStateInfo(0);
            // Waits until the Show state is active and has played past one full cycle.
            while (!info.IsName("Show") || info.normalizedTime <= 1f) {
                yield return null;
                info = this.animator.GetCurrentAnimatorStateInfo(0);
            }
        }
	}
}
