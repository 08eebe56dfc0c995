/*
 * Retire confirmation popup reached from the pause menu. Yes fades it out, then sends the Retire
 * event to the scene state and clears the tiled background. No fades it out and reopens the pause
 * popup, whose ShowTween sets time scale to zero again and refreshes its text.
 */
using Nordatro;
using Sound = Nordatro.Sound;
using DG.Tweening;
using UnityEngine;
using System.Linq;
using System;

namespace BattleEngine.UI {
	public class MenuRetire : MonoBehaviour {

		[SerializeField] private CanvasGroup popup;

		public bool IsActive {
			get {
				return gameObject.activeSelf;
			}
		}
		public void SetActive( bool value ) {
			gameObject.SetActive(value);
		}

		/// <summary>
		/// Leaves Time.timeScale alone; it is still zero from the pause menu.
		/// </summary>
		public void ShowTween( Action onComplete ) {
			popup.alpha = 0;
			popup.transform.localScale = Vector3.one * 0.9f;

			DG.Tweening.Sequence seq = DOTween.Sequence();
			seq.Append( popup.DOFade( 1, 0.1f ) );
			seq.Join( popup.transform.DOScale( Vector3.one, 0.1f ) );
			seq.OnComplete( () => { onComplete(); });
			// Unscaled updates let the tween play while time scale is zero.
			seq.SetUpdate(true);
		}
		public void HideTween( Action onComplete ) {
			DG.Tweening.Sequence seq = DOTween.Sequence();
			seq.Append( popup.DOFade( 0, 0.1f ) );
			seq.Join( popup.transform.DOScale( Vector3.one * 0.9f, 0.1f ) );
			seq.OnComplete( () => { onComplete(); } );
			seq.SetUpdate(true);
		}

		public void OnClickYes() {
			var menu = BattleManager.UI.Root.Menu;
			menu.Retire.HideTween( () => {
				BattleManager.SceneState.SetEvent( Task.Scene.BattleSendKey.Retire );
				menu.SetTiledBG(false);
				SetActive(false);
			});
			SoundController.PlaySE(Sound.SE.TapNext);
		}
		public void OnClickNo() {
			var menu = BattleManager.UI.Root.Menu;
			menu.Retire.HideTween( () => {
				menu.Retire.SetActive(false);
				menu.Pause.SetActive(true);
				menu.Pause.ShowTween( () => {});
			});
			SoundController.PlaySE( Sound.SE.TapBack);
		}
	}
}
