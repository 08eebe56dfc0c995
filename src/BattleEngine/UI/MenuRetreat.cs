/*
 * Popup that freezes time, writes a message depending on whether the owner from Friend.GetOwner is
 * the local user, and fades in. Pressing OK fades it out, then sends the MultiRetreat event and
 * clears the tiled background.
 */
using Nordatro;
using Sound = Nordatro.Sound;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

namespace BattleEngine.UI {
	public class MenuRetreat : MonoBehaviour {

		[SerializeField] private CanvasGroup popup;	
		[SerializeField] private Text message;

		public bool IsActive {
			get {
				return gameObject.activeSelf;
			}
		}
		public void SetActive( bool value ) {
			gameObject.SetActive(value);
		}

		void Setup() {
			var owner = BattleManager.Data.Friend.GetOwner();
			// If the owner's user id matches the local user id, a fixed message is shown.
			// Otherwise the owner's player name is substituted for {0}.
			if ( owner.Data.UserId == BattleManager.Data.Basic.UserId ) {
				message.text = "仲間との連絡が途絶えました。\n\nどうやらはぐれてしまったようです。\nクエストから退却します。";
			}
			else {
				string text = "本討滅作戦を立案した\n{0}さん\nとの連絡が途絶えました。\n\nクエストより退却します。";
				message.text = string.Format( text, owner.Data.PlayerName );
			}
		}
		public void ShowTween( Action onComplete ) {
			// Time is frozen before tweening; SetUpdate(true) below keeps the tween running.
			Time.timeScale = 0;
			Setup();
			popup.alpha = 0;
			popup.transform.localScale = Vector3.one * 0.9f;

			DG.Tweening.Sequence seq = DOTween.Sequence();
			seq.Append( popup.DOFade( 1, 0.1f ) );
			seq.Join( popup.transform.DOScale( Vector3.one, 0.1f ) );
			seq.OnComplete( () => { onComplete(); });
			seq.SetUpdate(true);
		}
		public void HideTween( Action onComplete ) {
			DG.Tweening.Sequence seq = DOTween.Sequence();
			seq.Append( popup.DOFade( 0, 0.1f ) );
			seq.Join( popup.transform.DOScale( Vector3.one * 0.9f, 0.1f ) );
			seq.OnComplete( () => { onComplete(); } );
			seq.SetUpdate(true);
		}

		public void OnClickOK() {
			var menu = BattleManager.UI.Root.Menu;
			menu.Retreat.HideTween( () => {
				// The event is sent only once the fade-out has completed.
				BattleManager.SceneState.SetEvent( Task.Scene.BattleSendKey.MultiRetreat );
				menu.SetTiledBG(false);
				SetActive(false);
			});
			SoundController.PlaySE(Sound.SE.TapNext);
		}
	}
}
