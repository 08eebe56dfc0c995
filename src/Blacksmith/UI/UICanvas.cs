/*
 * Main canvas that exposes its menu, weapon detail, reinforce and remodel panels. SetActive turns
 * the UI camera object on or off together with the canvas, since the canvas renders through that
 * camera.
 */
using UnityEngine;

namespace Blacksmith.UI {
	//! ボタンやステータスなどのUIを持つメインキャンバス
	public class UICanvas : MonoBehaviour {
		//! UI用のカメラ
		[SerializeField] GameObject uiCamera  = null;
		//! メニューUI
		[SerializeField] UIMenu      uiMenu    = null;
		//! 武器詳細UI
		[SerializeField] UIWeapon    uiWeapon  = null;
		//! 強化UI
		[SerializeField] UIReinforce uiReinforce    = null;
		//! 着せ替えUI
		[SerializeField] UIRemodel   uiRemodel = null;

		//! メニューUI
		public UIMenu Menu {
			get { return uiMenu; }
		}
		//! 武器詳細UI
		public UIWeapon Weapon {
			get { return uiWeapon; }
		}
		//! 強化UI
		public UIReinforce Reinforce {
			get { return uiReinforce; }
		}
		//! 着せ替えUI
		public UIRemodel Remodel {
			get { return uiRemodel; }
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
