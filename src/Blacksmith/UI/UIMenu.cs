/*
 * A menu bar that shows a path label and, on OnBack, runs the last back action registered; with
 * none set, OnBack does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Blacksmith.UI {
	public class UIMenu : MonoBehaviour {
		[SerializeField] Text pathName = null;

		//! 表示
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		//! パスを登録する
		public void SetPath(string path) {
			pathName.text = path;
		}

		//! アクションを登録する
		System.Action onBack;

		//! 上書き
		public void SetBackAction(Action action) {
			onBack = action;
		}
		//! ボタンのアクション
		public void OnBack() {
			if ( onBack != null ) {
				onBack();
			}
		}
	}
}
