/*
 * Shows a one-off, four-page tutorial popup chosen by Type. Show hands off to Dispatcher, which
 * starts the LoadImage coroutine only when the GameData flag for that type and the UserManager
 * flag keyed by the type's name are both set. Update then steps the coroutine each frame.
 * LoadImage fills the four images from the bundle named after the type and calls Setup to wire
 * paging and the OK button. It then clears the GameData flag through TutorialFinish, so later
 * calls skip that type. Close returns to page 1, unloads the textures and hides the popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Global.Consts;
using Menu;

using AssetLoads = AssetLoad;

namespace Nordatro
{
public class PopupTutorial : MonoBehaviour
{
		/// <summary>
		/// Member names are used as strings, both as the asset bundle name in LoadImage and as the
		/// UserManager flag key, so renaming one changes both lookups.
		/// </summary>
		public enum Type {
				tutorial_popup_chat,
				tutorial_popup_deck,
				tutorial_popup_gacha,
				tutorial_popup_item,
				tutorial_popup_link,
				tutorial_popup_login_bonus,
				tutorial_popup_multi,
				tutorial_popup_reinforce,
				tutorial_popup_repair,
				tutorial_popup_serial,
				tutorial_popup_supply,
				tutorial_popup_guild,
				tutorial_popup_pvp,
		}
		//レシーバー
		[SerializeField]
		TouchReceiver receiver = null;
		//グリッド
		[SerializeField]
		UIGrid grid = null;
		//センターオンチャイルド
		[SerializeField]
		UICenterOnChild centerOnChild = null;
		//スクロールポジション
		[SerializeField]
		Nordatro.UI.ScrollPosition scrollPosition = null;
		//OKボタン
		[SerializeField]
		Global.UI.ButtonEvent button = null;
		//指南タイトル
		[SerializeField]
		Text headerText = null;
		//指南画像1
		[SerializeField]
		RawImage image1 = null;
		//指南画像2
		[SerializeField]
		RawImage image2 = null;
		//指南画像3
		[SerializeField]
		RawImage image3 = null;
		//指南画像4
		[SerializeField]
		RawImage image4 = null;
		//フレーム
		[SerializeField]
		Image frame = null;
		//ヘッダー
		[SerializeField]
		GameObject header = null;
		//ボタンOK
		[SerializeField]
		GameObject okButton = null;
		//アセットローダー
		IEnumerator imageLoad = null;
		//テクスチャ
		Texture2D[] textures = null;
		//指南の種類
		Dictionary<Type, string> headers = new Dictionary<Type, string>() {
				{Type.tutorial_popup_supply,"魔剣に魔力を補給せよ"},
				{Type.tutorial_popup_reinforce,"魔剣は強化で強くなる"},
				{Type.tutorial_popup_repair,"修理は計画的に"},
				{Type.tutorial_popup_gacha,"魔剣を製造してみよう"},
				{Type.tutorial_popup_login_bonus,"がんばれリディちゃん"},
				{Type.tutorial_popup_deck,"とても大事な編成"},
				{Type.tutorial_popup_chat,"ログでお話しよう"},
				{Type.tutorial_popup_link,"はじめよう祈リンク"},
				{Type.tutorial_popup_item,"知って得する便利アイテム"},
				{Type.tutorial_popup_multi,"みんなで戦う討滅作戦"},
				{Type.tutorial_popup_serial,"呪文を唱え合ってお宝GET"},
				{Type.tutorial_popup_guild,"はじめよう魔剣使いギルド"},
				{Type.tutorial_popup_pvp,"いざ！魔界統一戦!!"}
		};
		/// <summary>
		/// 指南のフレーム表示
		/// </summary>
		public void SetActive(bool value) {
				// Toggles only the frame's GameObject, not this component's own object.
				frame.gameObject.SetActive(value);
		}
		/// <summary>
		/// 指南画像の表示
		/// </summary>
		public void ImageActive(bool value) {
				// Hides or shows every visible part together, including the touch receiver.
				image1.enabled = value;
				image2.enabled = value;
				image3.enabled = value;
				image4.enabled = value;
				header.gameObject.SetActive(value);
				okButton.gameObject.SetActive(value);
				scrollPosition.gameObject.SetActive(value);
				frame.enabled = value;
				receiver.SetActive(value);
		}
		/// <summary>
		/// 指南表示
		/// </summary>
		public void Show(Type type) {
				Dispatcher(type);
		}
		void Update() {
				// Once MoveNext returns false the finished coroutine is dropped, and Update does
				// nothing until the next load.
				if(imageLoad != null && !imageLoad.MoveNext()){
						imageLoad = null;
				}
		}
		/// <summary>
		/// 指南の設定
		/// </summary>
		void Setup(Type type) {
				ImageActive(false);
				// The page indicator has fixed pages 1 to 4 and starts at 1, matching the four
				// images.
				scrollPosition.Setup(new int[]{1, 2, 3, 4});
				scrollPosition.ActiveNumber(1);
				SetActive(true);
				centerOnChild.CenterOn(image1.transform);
				// Every Type has a header entry; a missing one would throw KeyNotFoundException
				// here.
				headerText.text = headers[type];

				// Fires when a centering motion ends and reveals the images, header, button and
				// indicator that Setup hid.
				centerOnChild.onFinished = () => {
						ImageActive(true);
				};

				centerOnChild.onCenter = (v) => {
					var tutorial = v.GetComponent<TutorialImage>();
					// Each page carries its sequence number. For example, centering page 3 marks
					// page 3 and keeps OK grey and locked, while page 4 turns it white and enables
					// it, so the popup can only be confirmed from the last page.
					scrollPosition.ActiveNumber(tutorial.sequence);
					if(tutorial.sequence == 4){
						button.GetComponent<Image>().color = Color.white;
						button.SetTaboo(false);
					}else{
						button.GetComponent<Image>().color = Color.grey;
						button.SetTaboo(true);
					}
				};
		}
		/// <summary>
		/// 指南 分配機
		/// 
		/// 指南表示の判定を行う
		/// </summary>
		void Dispatcher(Type type) {
				// Each case follows the same pattern: the GameData flag and the UserManager flag
				// must both be true, and the link type checks IsPopupTuteeChatLink.
				switch (type) {
				case Type.tutorial_popup_link:
						if (GameData.IsPopupTuteeChatLink && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_link.ToString()) ) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_chat:
						if (GameData.IsPopupTuteeChat && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_chat.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_deck:
						if (GameData.IsPopupTuteeDeck && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_deck.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_gacha:
						if (GameData.IsPopupTuteeGacha && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_gacha.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_item:
						if (GameData.IsPopupTuteeItem && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_item.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_login_bonus:
						if (GameData.IsPopupTuteeLoginBonus && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_login_bonus.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_multi:
						if (GameData.IsPopupTuteeMulti && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_multi.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_reinforce:
						if (GameData.IsPopupTuteeReinforce && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_reinforce.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_repair:
						if (GameData.IsPopupTuteeRepair && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_repair.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_serial:
						if (GameData.IsPopupTuteeSerial && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_serial.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_supply:
						if (GameData.IsPopupTuteeSupply && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_supply.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_guild:
						if (GameData.IsPopupTuteeGuild && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_guild.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				case Type.tutorial_popup_pvp:
						Debug.Log(GameData.IsPopupTuteePvP + " " + UserManager.GetPopupTutorialFlag(Type.tutorial_popup_pvp.ToString()));
						if (GameData.IsPopupTuteePvP && UserManager.GetPopupTutorialFlag(Type.tutorial_popup_pvp.ToString())) {
								imageLoad = LoadImage(type);
						}
						break;
				}
				// A started load activates this object with the frame hidden and runs it to its
				// first yield; with no load nothing is shown.
				if (imageLoad != null) {
						SetActive(false);
						gameObject.SetActive(true);
						imageLoad.MoveNext();
				}
		}
		/// <summary>
		/// 指南画像のロード
		/// </summary>
		IEnumerator LoadImage(Type type) {
				// The loading display is requested before the bundle load and released after
				// Setup.
				SceneFront.TryShowLoading(true,true);
				using (var asset = new AssetLoads.TutorialPopup(type.ToString())) {
						var load = asset.LoadBundle();
						while(load.MoveNext()) yield return null;
						textures = asset.LoadTextures();
				}
				// Sorting by name makes textures[0] to textures[3] fill pages 1 to 4; the bundle
				// needs at least four textures or the indexing throws IndexOutOfRangeException.
				Array.Sort(textures, (x, y) => {	return x.name.CompareTo(y.name); });
				image1.texture = textures[0];
				image2.texture = textures[1];
				image3.texture = textures[2];
				image4.texture = textures[3];

				// The grid children's RawImages stay hidden until the end of the frame, then the
				// grid and centering components are switched on and the images are shown again.
				foreach (Transform t in grid.transform) {
						t.GetComponent<RawImage>().enabled = false;
				}
				yield return new WaitForEndOfFrame();
				grid.enabled = true;
				centerOnChild.enabled = true;
				foreach (Transform t in grid.transform) {
						t.GetComponent<RawImage>().enabled = true;
				}
				receiver.SetActive (true);
				Setup(type);
				SceneFront.TryShowLoading(false,true);
				// Only the GameData flag is cleared here; the UserManager flag is left as it is.
				TutorialFinish(type);
		}
		/// <summary>
		/// 指南 ロード終了
		/// </summary>
		void TutorialFinish(Type type) {
				// Clears the same GameData flag that Dispatcher checked for each type, so a second
				// Show of that type does nothing until the flag is set again.
				switch (type) {
				case Type.tutorial_popup_link:
						GameData.IsPopupTuteeChatLink = false;
						break;
				case Type.tutorial_popup_chat:
						GameData.IsPopupTuteeChat = false;
						break;
				case Type.tutorial_popup_deck:
						GameData.IsPopupTuteeDeck = false;
						break;
				case Type.tutorial_popup_gacha:
						GameData.IsPopupTuteeGacha = false;
						break;
				case Type.tutorial_popup_item:
						GameData.IsPopupTuteeItem = false;
						break;
				case Type.tutorial_popup_login_bonus:
						GameData.IsPopupTuteeLoginBonus = false;
						break;
				case Type.tutorial_popup_multi:
						GameData.IsPopupTuteeMulti = false;
						break;
				case Type.tutorial_popup_reinforce:
						GameData.IsPopupTuteeReinforce = false;
						break;
				case Type.tutorial_popup_repair:
						GameData.IsPopupTuteeRepair = false;
						break;
				case Type.tutorial_popup_serial:
						GameData.IsPopupTuteeSerial = false;
						break;
				case Type.tutorial_popup_supply:
						GameData.IsPopupTuteeSupply = false;
						break;
				case Type.tutorial_popup_guild:
						GameData.IsPopupTuteeGuild = false;
						break;
				case Type.tutorial_popup_pvp:
						GameData.IsPopupTuteePvP = false;
						break;
				}
		}
		/// <summary>
		/// 指南 ポップアップ終了
		/// </summary>
		public void Close() {
				// Resetting to page 1 makes the next popup start from the first image.
				scrollPosition.ActiveNumber(1);
				centerOnChild.CenterOn(image1.transform);
				Unload();
				receiver.SetActive(false);
				ImageActive(false);
				SetActive(false);
		}
		/// <summary>
		/// テクスチャのアンロード
		/// </summary>
		void Unload() {
				for (int i = 0; i < textures.Length; i++) {
						// Every loaded texture is unloaded, including any beyond the four shown.
						AssetLoads.Unloader.Texture(textures[i]);
				}
		}
}
}
