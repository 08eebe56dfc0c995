/*
 * Wraps the status canvas. It exposes the camera, detail panel and title selector, and toggles the
 * canvas together with its camera. ShowBG installs the given material and the texture from
 * GetLuminanceTex, then returns a half-second fade to full alpha. HideBG returns a half-second
 * fade to zero, and callers poll both tweens with IsPlaying.
 */
using DG.Tweening;
using Nordatro.Sort.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PlayerStatus.UI {

	/// <summary>
	/// ステータスのキャンバス
	/// </summary>
	public class StatusCanvas : MonoBehaviour {
		[SerializeField]
		private Camera uiCamera;
		[SerializeField]
		private RawImage background;
		[SerializeField]
		private PlayerDetail detail;
		[SerializeField]
		private TitleSelect titleSelect;
		
		public Camera Camera { get { return uiCamera; } }

		public PlayerDetail Detail { get { return detail; } }

		public TitleSelect TitleSelect { get { return titleSelect; } }

		public void SetActive (bool value) {
			gameObject.SetActive (value);
			uiCamera.gameObject.SetActive (value);
		}

		public void SetAlpha (float value) {
			var bgColor = Color.white;
			bgColor.a = value;
			background.color = bgColor;
		}

		public DG.Tweening.Tween ShowBG (Material mat) {
			background.enabled = true;
			background.texture = mat.GetLuminanceTex ();
			background.material = mat;
			background.SetNativeSize ();
			return background.DOFade (1f, 0.5f).Play ();
		}

		public DG.Tweening.Tween HideBG () {
			return background.DOFade (0f, 0.5f).Play ();
		}
	}
}
