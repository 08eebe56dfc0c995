/*
 * Controls the blacksmith mascot: its Animator states (Wait, Eat, Reinforce, Remodel), the ruby
 * count labels, pooled buff and heart effects, and weapon voices. Play and Skip calls act only
 * while the animator is active and enabled, and the completion checks report true when it is not,
 * so waits on a hidden mascot end at once. Spawned effects go into activeEffects. Update moves
 * each one whose animation has reached its end back into waitEffects, hidden, and SpawnEffect
 * reuses a waiting effect by name before it instantiates a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Nordatro;

namespace Blacksmith.UI {
	//! キャンバス配備マスコット
	public class UIMascot : MonoBehaviour {
		[SerializeField] Animator animator         = null;
		[SerializeField] RawImage mochiDefaultNormal  = null;
		[SerializeField] RawImage mochiDefaultKiri    = null;
		[SerializeField] RawImage mochiDefaultEat     = null;
		[SerializeField] RawImage mochiBurnedNormal   = null;
		[SerializeField] RawImage mochiBurnedEat      = null;
		[SerializeField] RawImage mochiBurnedSmoke    = null;
		[SerializeField] RawImage mochiThunder        = null;
		[SerializeField] RawImage effectReinforce     = null;
		[SerializeField] RawImage effectRemodel       = null;
		[SerializeField] RawImage effectThunder1      = null;
		[SerializeField] RawImage effectThunder2      = null;
		[SerializeField] RawImage effectThunder3      = null;
		[SerializeField] RawImage card                = null;
		[SerializeField] Text     quantityRuby1    = null;
		[SerializeField] Text     quantityRuby2    = null;
		[SerializeField] MascotReinforce  reinforce = null;
		[SerializeField] MascotRemodel    remodel   = null;
		[SerializeField] RectTransform    buffParent  = null;
		[SerializeField] RectTransform    heartParent = null;

		//! 虹石数
		int _quantity;

		//! 演出用エフェクト
		List<Animator> waitEffects   = new List<Animator>();
		/// <summary>
		/// Every pooled effect sits in one of the two lists at a time, until ClearEffect empties
		/// both.
		/// </summary>
		List<Animator> activeEffects = new List<Animator>();

		//! マスコットボイス
		ISoundPlayer makenVoice;

		//! マスコットの情報
		AnimatorStateInfo info;
		/// <summary>
		/// Scratch fields that Update reuses for each active effect in turn.
		/// </summary>
		Animator effectAnimator;

		//! キャンバス
		Canvas canvas;

		//! 待機状態か (Waitか)
		public bool IsStateWait {
			// Returns false while the animator is inactive, unlike the completion checks, which
			// return true in that case.
			get {
				if ( animator.isActiveAndEnabled ) {
					return animator.GetCurrentAnimatorStateInfo(0).IsName("Wait");
				}
				return false;
			}
		}

		//! もぐもぐ終了
		public bool IsCompleteEat {
			get { return StateCompleteClip("Eat"); }
		}
		//! 強化効果終了
		public bool IsCompleteReinforce {
			get { return StateCompleteClip("Reinforce"); }
		}
		//! 改装効果終了
		public bool IsCompleteRemodel {
			get { return StateCompleteClip("Remodel"); }
		}
		//! 強化用表示
		public MascotReinforce Reinforce {
			get { return reinforce; }
		}
		//! 改装用表示
		public MascotRemodel Remodel {
			get { return remodel; }
		}

		//! 遷移コントロール
		void Update() {
			//! Activeなエフェクトの管理
			for ( int i = activeEffects.Count - 1; i >= 0; i-- ) {
				effectAnimator = activeEffects[i];
				info = effectAnimator.GetCurrentAnimatorStateInfo(0);
				//! 終了していたらWaitにして戻す
				if ( 1 <= info.normalizedTime ) {
					effectAnimator.gameObject.SetActive(false);
					// Inserted at the front, while SpawnEffect searches from the back, so the
					// effect that has waited longest is reused first.
					waitEffects.Insert(0, effectAnimator);
					activeEffects.Remove(effectAnimator);
				}
			}
		}

		//! 表示
		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		//! 初期化する
		public void Setup() {
			//! もち画像差し替え
			var asset = BlacksmithManager.Asset;
			mochiDefaultNormal .texture = asset.GetParts("mochi_enhance_nomal");
			mochiDefaultKiri   .texture = asset.GetParts("mochi_enhance_kiri" );
			mochiDefaultEat    .texture = asset.GetParts("mochi_enhance_gba"  );
			mochiBurnedNormal  .texture = asset.GetParts("mochi_modify_normal");
			mochiBurnedEat     .texture = asset.GetParts("mochi_modify_gba"   );
			mochiBurnedSmoke   .texture = asset.GetParts("mochi_modify_after" );
			mochiThunder       .texture = asset.GetParts("mochi_modify_thunder");
			effectReinforce    .texture = asset.GetParts("effect_3_all");
			effectRemodel      .texture = asset.GetParts("effect_3_all");
			effectThunder1     .texture = asset.GetParts("effect_modify_thunder_1");
			effectThunder2     .texture = asset.GetParts("effect_modify_thunder_2");
			effectThunder3     .texture = asset.GetParts("effect_modify_thunder_3");
			//! カード画像
			card.texture       = BlacksmithManager.Asset.WeaponCard();
			card.SetNativeSize();

			//! もちのボイスを停止する
			StopVoice();
		}

		//! 虹数の設定を行う
		public void SetRuby(int quantity) {
			_quantity = quantity;
			//! 虹数をスコアフォーマットで表示する
			string str = quantity.ToString("#,0");
			quantityRuby1.text = str;
			quantityRuby2.text = str;
		}

		//! 虹石数表示パターン
		public void EnableRuby1(bool value) {
			//! 虹数表示可能であれば反映する
			value &= 0 <= _quantity;
			//! マスコットアニメーションの再生
			if ( animator.isActiveAndEnabled ) {
				animator.SetBool("ruby1_show", value);
			}
		}

		//! 虹石数表示パターン
		public void EnableRuby2(bool value) {
			//! 虹数表示可能であれば反映する
			value &= 0 <= _quantity;
			//! マスコットアニメーションの再生
			if ( animator.isActiveAndEnabled ) {
				animator.SetBool("ruby2_show", value);
			}
		}

		//! 通常状態に戻す
		public void PlayWait() {
			if ( animator.isActiveAndEnabled ) {
				animator.Play("Wait", 0);
			}
		}

		//! もぐもぐへ遷移させる
		public void PlayEat() {
			if ( animator.isActiveAndEnabled ) {
				animator.Play("Eat", 0);
			}
		}

		//! 強化へ遷移させる
		public void PlayReinforce() {
			if ( animator.isActiveAndEnabled ) {
				animator.Play("Reinforce", 0);
			}
		}

		public void SkipReinforce() {
			if ( animator.isActiveAndEnabled ) {
				// A normalized time of 1 starts the state at the end of its clip, so
				// IsCompleteReinforce turns true once the animator updates.
				animator.Play("Reinforce", 0, 1);
			}
		}

		public void PlayRemodel() {
			if ( animator.isActiveAndEnabled ) {
				animator.Play("Remodel", 0);
			}
		}

		//! 改装をスキップする
		public void SkipRemodel() {
			if ( animator.isActiveAndEnabled ) {
				// Jumps to the end of the clip, in the same way as SkipReinforce.
				animator.Play("Remodel", 0, 1);
			}
		}

		//! クリップの再生完了判定
		bool StateCompleteClip(string clip) {
			if ( animator.isActiveAndEnabled ) {
				var info = animator.GetCurrentAnimatorStateInfo(0);
				// True only when the named state is current and has played through at least once;
				// any other current state gives false.
				return info.IsName(clip) && 1 <= info.normalizedTime;
			}
			//! 表示されてないならスルー
			return true;
		}

		//! 改装着せ替え指示
		public void EventChangeGirl() {
			remodel.ChangeGirl();
		}

		//! 強化時の効果演出を配置する
		public void SpawnBuffEffect() {
			GameObject obj = BlacksmithManager.Asset.EffectBuff();
			// Buff effects use scale 2.5 and draw one above the canvas order, while heart effects
			// use scale 2 and an offset of 2.
			SpawnEffect(obj, buffParent, "buff_effect", 2.5f, 1);
		}

		//! 改装時の効果演出を配置する
		public void SpawnHeartEffect() {
			GameObject obj = BlacksmithManager.Asset.EffectHeart();
			SpawnEffect(obj, heartParent, "heart_effect", 2.0f, 2);
		}

		//! 効果演出を配置する
		void SpawnEffect(GameObject obj, RectTransform parent, string name, float scale, int order) {
			//! 効果のワークを設定
			Animator effector = null;
			//! 作成済みが非表示になっていたら取得
			for ( int i = waitEffects.Count - 1; i >= 0; i -- ) {
				// Skips waiting entries that are still active and those with another name, so buff
				// and heart effects are reused only for their own kind.
				if ( waitEffects[i].isActiveAndEnabled ) continue;
				if ( waitEffects[i].name != name ) continue;
				effector = waitEffects[i];
				waitEffects.Remove(effector);
				break;
			}

			//! 取得できず、生成するオブジェクトが有効であれば生成する
			if ( effector == null && obj != null ) {
				//! キャンバスを取得する
				if ( canvas == null ) {
					// Found on the first creation and then cached; without a parent canvas nothing
					// is created and the call has no effect.
					canvas = GetComponentInParent<Canvas>();
				}

				//! キャンバスが有効なら設定をする
				if ( canvas != null ) {
					//! 効果のゲームオブジェクトを取得
					obj = GameObject.Instantiate(obj);
					// The pool matches on this name when it reuses the effect.
					obj.name = name;
					//! 効果を表示要素に配置
					Transform tr = obj.transform;
					tr.SetParent(parent);
					tr.localPosition = Vector3.zero;
					tr.localScale = Vector3.one * scale;
					//! キャンバスの要素を適用する
					var sprite = obj.GetComponent<SpriteRenderer>();
					sprite.sortingLayerID = canvas.sortingLayerID;
					sprite.sortingOrder   = canvas.sortingOrder + order;
					//! 効果情報を取得
					effector = obj.GetComponent<Animator>();
				}
			}

			//! 効果情報が有効であれば有効化する
			if ( effector != null ) {
				// An effect added here comes back to waitEffects through Update once its animation
				// reaches normalized time 1.
				activeEffects.Add(effector);
				effector.gameObject.SetActive(true);
			}
		}

		//! 表示中のエフェクトを消す
		public void ClearEffect() {
			// Both lists are emptied and the children destroyed, so any effect still active or
			// waiting is discarded rather than reused.
			waitEffects.Clear();
			activeEffects.Clear();
			foreach ( Transform child in buffParent ) {
				Destroy(child.gameObject);
			}
			foreach ( Transform child in heartParent ) {
				Destroy(child.gameObject);
			}
		}

		//! もちの強化演出ボイスを再生する。
		public void VoiceReinforce() {
			//! 武器ボイスを再生
			int weaponId = BlacksmithManager.State.WeaponId;
			int voiceId  = 27; //! 鍛冶場強化中１
			WeaponVoice.Play(weaponId, voiceId);
		}

		//! もちの改装演出ボイスを再生する。
		public void VoiceRemodel() {
			//! 武器ボイスを再生
			int weaponId = BlacksmithManager.State.WeaponId;
			int voiceId  = 28; //! 鍛冶場改装中１
			WeaponVoice.Play(weaponId, voiceId);
		}

		//! もちのボイスを停止する。
		public void StopVoice() {
			// A voice that is still playing fades out over half a second, and the reference is
			// dropped either way, so a repeated call does nothing.
			if ( makenVoice != null ) {
				if ( makenVoice.IsPlaying ) {
					makenVoice.Stop(0.5f);
				}
				makenVoice = null;
			}
		}

		public void PlaySE(int id) {
			SoundController.PlaySE(id);
		}
	}
}
