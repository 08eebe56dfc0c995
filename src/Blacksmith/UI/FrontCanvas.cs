/*
 * Exposes the frontmost canvas's input cover, mascot, weapon sort and cutin, and shows or hides
 * the canvas together with its UI camera object.
 */
using UnityEngine;

namespace Blacksmith.UI {
	//! カットイン/エフェクトなどのUIを持つ最前面のキャンバス
	public class FrontCanvas : MonoBehaviour {
		/// <summary>
		/// Toggled in SetActive along with this canvas, because the canvas renders through it.
		/// </summary>
		[SerializeField] GameObject uiCamera  = null;
		//! 入力レシーバ
		[SerializeField] FrontReceiver receiver   = null;
		//! マスコット
		[SerializeField] UIMascot      uiMascot   = null;
		//! 武器ソート
		[SerializeField] WeaponSort    weaponSort = null;
		//! カットイン
		[SerializeField] CutinRidy     cutinRidy  = null;

		//! 入力カバー
		public FrontReceiver Receiver {
			get { return receiver; }
		}
		//! マスコット
		public UIMascot Mascot {
			get { return uiMascot; }
		}
		//! 武器ソート
		public WeaponSort WeaponSort {
			get { return weaponSort; }
		}
		//! カットイン
		public CutinRidy CutinRidy {
			get { return cutinRidy; }
		}

		//! 表示
		public void SetActive(bool value) {
			//! 同じカメラのレンダリングに使用しているため無効化する
			uiCamera.SetActive(value);
			//! 自分自身 * 子要素全部
			gameObject.SetActive(value);
		}
	}
}
