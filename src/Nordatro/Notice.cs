/*
 * Shows notification banners one at a time from a static queue that Enqueue fills. Update first
 * steps a pending NoticeSetup coroutine. It then lets NoticeAnimation report busy while the banner
 * is active, and it dequeues the next notice only when the banner is idle. NoticeAnimation turns
 * on IsHide once Show has played through, and NoticeClose deactivates the banner and frees its
 * icon after Hide ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI; // Text/RawImage/LayoutElement
using Global.Consts; // SE

using Model;

using AssetLoads = AssetLoad;

namespace Nordatro
{
public class Notice : MonoBehaviour {
		const string TitleFormat = "<color=#ffffff>{0}</color>";
		const string BodyFormat = "<color=#adadad>{0}</color>";

		// 通知用<see cref="Animator"/>
		[SerializeField]
		Animator animator = null;

		// 通知用アイコン画像
		[SerializeField]
		RawImage iconImage = null;
		[SerializeField]
		LayoutElement iconLayout = null;

		// メッセージ出力用<see cref="Text"/>
		[SerializeField]
		Text message1 = null;// Title
		[SerializeField]
		Text message2 = null;// Body

		// 待ち行列
		private static Queue<Model.Notice> queue = new Queue<Model.Notice>();

		// 読み込み/起動待機中の情報があるかどうか
		IEnumerator noticeSetup = null;

		/// <summary>
		/// <paramref name="notice"/>で通知情報の予約をする
		/// </summary>
		public static void Enqueue(Model.Notice notice) {
				queue.Enqueue(notice);
		}

		/// <summary>
		/// <para>起動時に実行します。</para>
		/// </summary>
		void Start() {
				NoticeClose();
		}

		/// <summary>
		/// <para>更新処理です。</para>
		/// </summary>
		void Update() {
				if(noticeSetup != null){
						if(noticeSetup.MoveNext()) return;

						noticeSetup = null;
				}

				// The queue is not read while a banner is visible, so notices never overlap.
				if(NoticeAnimation()) return;

				if(0 < queue.Count){
						noticeSetup = NoticeSetup(queue.Dequeue());
						noticeSetup.MoveNext();
				}
		}

		/// <summary>
		/// <para>アニメーション更新します。</para>
		/// </summary>
		/// <returns>アニメション中の場合はtrue/それ以外はfalse</returns>
		bool NoticeAnimation() {
				// An inactive banner, as left by Start or NoticeClose, means idle.
				if(!animator.isActiveAndEnabled) return false;

				var info = animator.GetCurrentAnimatorStateInfo(0);
				if(animator.GetBool("IsHide")){
						// Both phases need normalizedTime above 1.0: a finished Show sets IsHide,
						// and a finished Hide closes the banner.
						if(info.IsName("Hide") && 1.0f < info.normalizedTime){
								// クローズ
								NoticeClose();
						}
				}else if(info.IsName("Show") && 1.0f < info.normalizedTime){
						// ワンループ終了
						this.SetHideFlag(true);
				}
				return true;
		}

		/// <summary>
		/// <para>Hideアニメへの遷移を設定します。</para>
		/// </summary>
		/// <param name="value">仕舞うアニメへ遷移</param>
		public void SetHideFlag(bool value) {
				animator.SetBool("IsHide", value);
		}

		/// <summary>
		/// <para>表示の設定をします。</para>
		/// </summary>
		IEnumerator NoticeSetup(Model.Notice notice) {
				Texture2D iconTex = null;
				// アイコン(テクスチャ)を取得(要リソース読み込み)
				if(0 < notice.icon_id){
						var asset = new AssetLoads.NoticeParts();
						// リソース読み込み
						var load = asset.LoadBundle();
						while(load.MoveNext()) yield return null;

						iconTex = asset.LoadTexture("icon_" + notice.icon_id);
						asset.Dispose();
				}

				// 画面に表示する
				animator.gameObject.SetActive(true);

				// アイコン再生
				if(iconTex == null){
						iconImage.enabled = false;
						// Without an icon the layout keeps a 10-unit gap and no height; with one
						// it takes the texture's pixel size.
						iconLayout.preferredWidth = 10.0f;
						iconLayout.preferredHeight = 0.0f;
				}else{
						iconImage.enabled = true;
						iconImage.texture = iconTex;
						iconLayout.preferredWidth = iconTex.width;
						iconLayout.preferredHeight = iconTex.height;
				}

				// A null or empty title or body disables its Text instead of showing empty color
				// tags.
				message1.enabled = !string.IsNullOrEmpty(notice.title);
				if(message1.enabled){
						// タイトル文言セット
						message1.text = string.Format(TitleFormat, notice.title);
				}
				message2.enabled = !string.IsNullOrEmpty(notice.body);
				if(message2.enabled){
						// 通知文言セット
						message2.text = string.Format(BodyFormat, notice.body);
				}

				// 効果音再生
				if(0 < notice.sound_id){
						// The casts pick the PlaySE overload that takes player callbacks; ids of
						// zero or less play nothing.
						SoundController.PlaySE(notice.sound_id,	// ID
						                       (Action<ISoundPlayer>)null,			// 再生開始コールバック
						                       (Action<ISoundPlayer>)null				// 再生終了コールバック
						);
				}
				// 音声/声再生
				if(0 < notice.voice_id){
						SoundController.PlayVoice(2001,			// パック名
						                          notice.voice_id,			// ID
						                          false,		// キューリスト
						                          null,			// 再生開始コールバック
						                          null			// 再生終了コールバック
						);
				}
		}

		/// <summary>
		/// <para>通知を閉じます。</para>
		/// </summary>
		void NoticeClose() {
				animator.gameObject.SetActive(false);
				// Unloads the icon set by NoticeSetup and clears the reference, so the next close
				// passes null unless a new icon was set.
				AssetLoads.Unloader.Texture(iconImage.texture);
				iconImage.texture = null;
		}
}
}
