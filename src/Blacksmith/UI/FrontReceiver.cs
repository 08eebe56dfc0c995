/*
 * The skip flag clears whenever the cover is enabled and turns true on OnClick, for callers to
 * poll.
 */
using UnityEngine;

namespace Blacksmith.UI {
	//! フロントカバー
	public class FrontReceiver : MonoBehaviour {
		//! 入力完了フラグ
		public bool skip;

		//! 表示
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		//! 有効化された時の呼び出し
		void OnEnable() {
			skip = false;
		}

		//! カバーを押した時の反応
		void OnClick() {
			//! 反応通知
			skip = true;
		}
	}
}
