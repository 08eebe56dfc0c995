/*
 * Shows the cutin: Show swaps the character texture, makes the object visible and stores an
 * iterator that Update advances once per frame. The iterator starts a voice, waits until the "In"
 * animation ends or a skip arrives, then waits for the voice, plays "Out" and waits for that to
 * end. Once no iterator is left, Update fades out any voice still playing and hides the object.
 * OnChange swaps the texture again and then skips.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace Blacksmith.UI {
	//! リディアカットイン
	public class CutinRidy : MonoBehaviour {
		[SerializeField] Animator animator = null;
		[SerializeField] RawImage character = null;

		//! スキップフラグ
		bool isSkip;

		//! カットイン
		IEnumerator cutin;

		//! 鍛冶ボイス
		ISoundPlayer voiceSound;

		//! 表示
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		//! 表示
		public void Show(WorkType type) {
			SetActive(true);

			//! もちの画像差し替え
			var asset = BlacksmithManager.Asset;
			character.texture = asset.GetParts("chara_ridy_no_mochi");
			character.SetNativeSize();

			//! カットイン処理実行
			cutin = Cutin(type);
		}

		//! 遷移コントロール
		void Update() {
			//! カットイン実行
			if ( cutin != null ) {
				// MoveNext returning false means the cutin has finished; clearing it lets the
				// block below stop the voice and hide the object in the same frame.
				if ( !cutin.MoveNext() ) cutin = null;
			}
			//! カットイン終了
			if ( cutin == null ) {
				//! 鍛冶ボイス
				if ( voiceSound != null ) {
					if ( voiceSound.IsPlaying ) {
						voiceSound.Stop(0.5f);
					}
					voiceSound = null;
				}
				SetActive(false);
			}
		}

		//! スキップボタンのアクション
		public void OnSkip() {
			Debug.Log("Cutin Skip");
			isSkip = true;
		}

		//! もち子に着せ替えされたイベント
		public void OnChange() {
			//! もちの画像差し替え
			var asset = BlacksmithManager.Asset;
			character.texture = asset.GetParts("chara_ridy_no_mochi_1");
			character.SetNativeSize();
			OnSkip();
		}

		//! カットイン
		IEnumerator Cutin(WorkType type) {
			//! ボイス再生
			if ( type == WorkType.Remodel ) {
				voiceSound = MenuVoice.Play("menu_remodel");
			} else {
				voiceSound = MenuVoice.Play("menu_reinforce");
			}
			// Cleared only when the iterator first runs, so a skip requested before that first
			// frame is discarded rather than ending this cutin.
			isSkip = false;

			//! カットイン演出終了 or スキップ状態まで待機
			AnimatorStateInfo info;
			do {
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo(0);
			} while( !isSkip && info.IsName("In") && info.normalizedTime < 1 );
			//! ボイス再生完了状態まで待機
			while( voiceSound != null && voiceSound.IsPlaying && !isSkip ) {
				// A skip ends this wait as well, so skipping cuts straight to the "Out" animation
				// even while the voice is still talking.
				yield return null;
			}
			//! カットイン退去演出実行
			animator.Play("Out");
			//! カットイン退去演出終了まで待機
			do {
				yield return null;
				info = animator.GetCurrentAnimatorStateInfo(0);
			} while( info.IsName("Out") && info.normalizedTime < 1 );
		}
	}
}
