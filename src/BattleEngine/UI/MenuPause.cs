/*
 * Pause popup for a battle. Showing it sets time scale to zero, fills in dungeon, quest and wave
 * text, and fades and scales the panel in on unscaled time. Closing fades it out, then restores
 * time, clears the menu's tiled background and deactivates it. Retire hands off to the retire
 * popup, unless GameData.IsTutee is set, in which case only a sound plays.
 */
using Nordatro;
using Sound = Nordatro.Sound;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using System;

namespace BattleEngine.UI {
	public class MenuPause : MonoBehaviour {

		[SerializeField] private CanvasGroup  pupup;	
		[SerializeField] private Image        elementGraph;
		[SerializeField] private Text         dungeonName;
		[SerializeField] private Text         questName;
		[SerializeField] private Text         waveCount;

		public bool IsActive {
			get {
				return gameObject.activeSelf;
			}
		}
		public void SetActive( bool value ) {
			gameObject.SetActive(value);
		}
		void Setup() {
			dungeonName.text = BattleManager.Data.Basic.DungeonName;
			questName.text = BattleManager.Data.Basic.QuestName;
			// Wave counts are cast to int for display, e.g. wave 2 of 5 reads "2/5".
			int current = (int)BattleManager.Data.Wave.Data.WaveCount;
			int max = (int)BattleManager.Data.Wave.Data.MaxCount;
			waveCount.text = current + "/" + max;
		}
		public void ShowTween( Action onComplete ) {
			Time.timeScale = 0;
			Setup();
			// The element sprite is fetched only on the first show; later shows reuse it.
			if ( elementGraph.sprite == null ) {
				elementGraph.enabled = true;
				elementGraph.sprite = BattleManager.Asset.ElementGraph();
				elementGraph.SetNativeSize();
			}
			pupup.alpha  = 0;
			pupup.transform.localScale = Vector3.one * 0.9f;

			DG.Tweening.Sequence seq = DOTween.Sequence();
			seq.Append( pupup.DOFade( 1, 0.1f ) );
			seq.Join( pupup.transform.DOScale( Vector3.one, 0.1f ) );
			seq.OnComplete( () => { onComplete(); } );
			// Runs on unscaled time, which is needed because time scale was set to zero above.
			seq.SetUpdate(true);
		}
		public void HideTween( Action onComplete ) {
			DG.Tweening.Sequence seq = DOTween.Sequence();
			seq.Append( pupup.DOFade( 0, 0.1f ) );
			// Append, not Join, so the scale-down starts after the fade, taking 0.2 seconds in
			// total.
			seq.Append( pupup.transform.DOScale( Vector3.one * 0.9f, 0.1f ) );
			seq.OnComplete( () => { onComplete(); } );
			seq.SetUpdate(true);
		}

		public void OnClickClose() {
			var menu = BattleManager.UI.Root.Menu;
			menu.Pause.HideTween( () => {
				// Time resumes only after the fade-out finishes.
				Time.timeScale = 1;
				menu.SetTiledBG(false);
				SetActive(false); 
			});
			SoundController.PlaySE( Sound.SE.TapBack);
		}
		public void OnClickRetire() {
			if ( GameData.IsTutee == true ) {
				SoundController.PlaySE( Sound.SE.KeyOpen );
			}
			else {
				var menu = BattleManager.UI.Root.Menu;
				menu.Pause.HideTween( () => {
					menu.Pause.SetActive(false);
					menu.Retire.SetActive(true);
					menu.Retire.ShowTween( () => {});
				});
				SoundController.PlaySE( Sound.SE.TapNext);
			}
		}
	}
}
