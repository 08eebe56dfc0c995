using Global.UI;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
	/// <summary>
	/// マルチクエストの解放情報クラス.
	/// </summary>
	public class MultiQuestUnlock : MonoBehaviour
	{
		/// <summary>
		/// アニメーター.
		/// </summary>
		[SerializeField]
		private Animator animator;
		/// <summary>
		/// 送信ボタン.
		/// </summary>
		[SerializeField]
		private ButtonEvent submitButton;
		/// <summary>
		/// 送信ボタンの画像.
		/// </summary>
		[SerializeField]
		private Image submitImage;
		/// <summary>
		/// バナーテクスチャ.
		/// </summary>
		[SerializeField]
		private RawImage banner;
		/// <summary>
		/// メッセージテキスト.
		/// </summary>
		[SerializeField]
		private Text message;
		/// <summary>
		/// 勲章個数テキスト.
		/// </summary>
		[SerializeField]
		private Text medalCount;
		/// <summary>
		/// ストック個数テキスト.
		/// </summary>
		[SerializeField]
		private Text stockCount;
	
		/// <summary>
		/// アクティブ状態設定.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void SetActive (bool value) {
			this.gameObject.SetActive (value);
		}

		/// <summary>
		/// エリアを設定する.
		/// </summary>
		/// <param name="area">Area.</param>
		/// <param name="texture">Texture.</param>
		public void Setup (Area area, Texture2D texture) {
			int price = area.medal_price;
			int userMedal = Menu.UserManager.medal;
			this.banner.texture = texture;
			this.banner.SetNativeSize ();
			this.medalCount.text = price.ToString ();
			this.stockCount.text = userMedal.ToString ();

			string duration = string.Empty;
			// Example: 1530 minutes gives 1 day, 1 hour and 30 minutes, shown as 25時間30分.
			System.TimeSpan durationSpan = System.TimeSpan.FromMinutes (area.duration_min);
			int hours = (durationSpan.Days * 24) + durationSpan.Hours; // カレンダー設定での TimeSpan.Hours prop は 1 日を超えたらゼロになる
			// A whole-hour duration leaves out the minutes and a sub-hour duration leaves out the
			// hours; zero minutes gives an empty duration.
			if (0 < hours) {
				duration += hours + "時間";
			}
			if (0 < durationSpan.Minutes) {
				duration += durationSpan.Minutes + "分";
			}

			string messageText = "イベント「{0}」を\n{1}解放できます。";
			message.text = string.Format (messageText, area.name, duration);

			// The button is blocked only when the player's medals fall short of the price; an
			// equal amount is enough.
			if (userMedal < price) {
				this.submitButton.SetTaboo (true);
				this.submitImage.color = Color.gray;
			}
			else {
				this.submitButton.SetTaboo (false);
				this.submitImage.color = Color.white;
			}
		}

		/// <summary>
		/// 確認を閉じる.
		/// </summary>
		public void Close () {
			// The object is hidden later by Update, once the close animation has played out.
			this.animator.SetBool ("IsClose", true);
		}

		/// <summary>
		/// 送信する.
		/// </summary>
		public void Submit () {
			MultiQuestSceneManager.State.SendEvent (MultiQuestSceneManager.SceneSendKey.UnlockSubmit);
		}

		/// <summary>
		/// キャンセルする.
		/// </summary>
		public void Cancel () {
			this.Close ();
			// The dialog starts closing before the FSM is told, so it animates out whatever state
			// follows.
			MultiQuestSceneManager.State.SendEvent (MultiQuestSceneManager.SceneSendKey.UnlockCancel);
		}

		/// <summary>
		/// Update.
		/// </summary>
		private void Update () {
			// 閉じる動作が終わればGameObjectを非アクティブにする.
			if (this.animator.GetBool ("IsClose")) {
				AnimatorStateInfo state = this.animator.GetCurrentAnimatorStateInfo (0);
				// Waits on base layer 0 until the Close state has played through at least once.
				if (state.IsName ("Close") && 1.0f <= state.normalizedTime) {
					this.SetActive (false);
				}
			}
		}
	}
}
