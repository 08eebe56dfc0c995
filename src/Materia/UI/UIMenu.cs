/*
 * Shared header menu that holds a back action set by the current screen and a topic path label.
 * OnBack runs the last action set. EnablePathName changes the text only when text is given, so
 * passing null keeps the previous label.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Materia.UI {
	public class UIMenu : MonoBehaviour {
		[SerializeField] GameObject topicPath;
		[SerializeField] Text pathName;
		Action onBack;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}
		public void SetBackAction(Action action) {
			onBack = action;
		}
		public void OnBack() {
			if (onBack != null) {
				onBack();
			}
		}
		public void EnablePathName(bool value, string text = null) {
			topicPath.SetActive(value);
			if (text != null) {
				pathName.text = text;
			}
		}
	}
}
