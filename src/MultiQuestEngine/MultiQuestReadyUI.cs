/*
 * Runs the ready screen shown before a multi quest starts. The Setup coroutine requests the user's
 * decks, waits for their assets to load, and builds or reuses a drag view that lists quests and
 * decks. It then lays out the recruit-type selector and the enter button from the scene manager's
 * sceneType and selectedQuestType, and shows the world map blurred. The recruit type is kept in
 * two places, the GameData.MultiSelectType string and the manager's selectRecruitType enum, and
 * SetupTypeSelectButton rebuilds the enum from the string. OnEntry sends the scene manager's state
 * event that fits the player's role, and DestroyDragView lets the next Setup build a new view.
 */
using Nordatro;
using Menu;
using Model;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
	/// <summary>
	/// 準備完了のUI.
	/// </summary>
	public class MultiQuestReadyUI : MonoBehaviour
	{
		/// <summary>
		/// 準備完了UIのRoot.
		/// </summary>
		[SerializeField]
		private GameObject readyRoot;
		/// <summary>
		/// ドラッグビューのプレファブ.
		/// </summary>
		[SerializeField]
		private GameObject dragViewPrefab;
		/// <summary>
		/// ドラッグビューの親.
		/// </summary>
		[SerializeField]
		private GameObject dragViewRoot;
		/// <summary>
		/// 難易度のゲームオブジェ.
		/// </summary>
		[SerializeField]
		private GameObject difficulty;
		/// <summary>
		/// 参加ボタン.
		/// </summary>
		[SerializeField, Space (0.5f)]
		private GameObject enterButton;
		/// <summary>
		/// 参加タイプ.
		/// </summary>
		[SerializeField]
		private GameObject selectTypeRoot;
		/// <summary>
		/// 初級参加タイプボタン.
		/// </summary>
		[SerializeField]
		private Image beginnerButton;
		/// <summary>
		/// 上級参加タイプボタン.
		/// </summary>
		[SerializeField]
		private Image seniorButton;
		/// <summary>
		/// 初級の剣.
		/// </summary>
		[SerializeField]
		private Image sword;
		/// <summary>
		/// 初級ON画像.
		/// </summary>
		[SerializeField, Space (1f)]
		private Sprite beginnerOn;
		/// <summary>
		/// 初級OFF画像.
		/// </summary>
		[SerializeField]
		private Sprite beginnerOff;
		/// <summary>
		/// 上級ON画像.
		/// </summary>
		[SerializeField]
		private Sprite seniorOn;
		/// <summary>
		/// 上級OFF画像.
		/// </summary>
		[SerializeField]
		private Sprite seniorOff;
		/// <summary>
		/// 初級の剣画像.
		/// </summary>
		[SerializeField]
		private Sprite beginnerSword;
		/// <summary>
		/// 上級の剣画像.
		/// </summary>
		[SerializeField]
		private Sprite seniorSword;
		/// <summary>
		/// ドラッグビュー.
		/// </summary>
		private MultiQuestDragView dragView;
		
		/// <summary>
		/// ユーザーデッキ.
		/// </summary>
		/// <value>The user decks.</value>
		public Dictionary<int, UserDeck> UserDecks { get; private set; }

		/// <summary>
		/// ユーザークエスト.
		/// </summary>
		/// <value>The user quests.</value>
		public Dictionary<int, UserQuest> UserQuests { get; private set; }

		/// <summary>
		/// 選択しているデッキの識別番号.
		/// </summary>
		/// <value>The selected deck identifier.</value>
		public int SelectDeckSeq { get; set; }

		/// <summary>
		/// 準備完了UIのRootのアクティブフラグ.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void RootEnable (bool value) {
			// The difficulty object follows IsCreate rather than value, so it is visible only for
			// a quest creator, and it is set even while the root is being hidden.
			difficulty.SetActive (Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.IsCreate);
			readyRoot.SetActive (value);
		}

		/// <summary>
		/// 選択中のユーザーデッキを返します.
		/// </summary>
		/// <value>The selected user deck.</value>
		public UserDeck SelectUserDeck {
			// Yields null both when UserDecks is null and when SelectDeckSeq is not a key; on a
			// miss, TryGetValue leaves value at its default of null.
			get {
				UserDeck value = null;
				if (this.UserDecks != null) {
					this.UserDecks.TryGetValue (this.SelectDeckSeq, out value);
				}
				return value;
			}
		}

		/// <summary>
		/// ドラッグビューを破棄する.
		/// </summary>
		public void DestroyDragView () {
			// The reference is cleared first so the next Setup instantiates a fresh prefab. Every
			// child under dragViewRoot is destroyed, not only the drag view.
			this.dragView = null;
			foreach (Transform child in this.dragViewRoot.transform) {
				Destroy (child.gameObject);
			}
		}

		/// <summary>
		/// 準備完了画面を起動する.
		/// </summary>
		/// <returns>The setup.</returns>
		public IEnumerator Setup () {
			// リザルトからでない場合はクエストロビーボタンを表示させる.
			Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.GeneralUI.FromRoomList = false;

			// デッキを取得の完了まで待つ.
			UserDeckList deckList = null;
			// The callback may arrive on a later frame, so the coroutine polls once per frame and
			// moves on only after a non-null list has been assigned.
			ApiCall.GetUserDecks (delegate (UserDeckList list) {
				deckList = list;
			});
			while (deckList == null) {
				yield return null;
			}
			// デッキ読み込みの完了まで待つ.
			var loadAsset = MultiQuestSceneManager.Asset.LoadDeckAsset (deckList.user_decks);
			// The asset loader is driven by hand with one MoveNext per frame, and the values it
			// yields are discarded, until it reports that it has finished.
			while (loadAsset.MoveNext ()) {
				yield return null;
			}

			// プレファブをインスタンス化させる
			if (this.dragView == null) {
				// SetParent keeps the world transform by default, so local position and scale are
				// reset afterwards to seat the view at the origin of dragViewRoot at unit scale.
				var view = GameObject.Instantiate (this.dragViewPrefab);
				RectTransform rect = view.transform as RectTransform;
				rect.SetParent (this.dragViewRoot.transform);
				rect.localPosition = Vector3.zero;
				rect.localScale = Vector3.one;
				this.dragView = view.GetComponent<MultiQuestDragView> ();
			}

			// ビューの作成する.
			this.dragView.MakeQuests ();
			// Quests are built before decks, and the decks come from the list fetched above, not
			// from UserDecks.
			this.dragView.MakeDecks (deckList.user_decks);

			// 募集タイプのオンオフを設定する.
			this.SetupTypeSelectButton ();
			// SetupTypeSelectButton redraws the saved recruit type and SetupButton decides whether
			// the selector is visible at all.
			this.SetupButton ();

			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.WorldMap.SetActive (true);
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.WorldMap.SetBlur (true);
		}

		/// <summary>
		/// ボタンを設定する.
		/// </summary>
		private void SetupButton () {
			// Only a creator of a Random quest gets the type selector, with the enter button at x
			// 180. Every other combination hides the selector and centres the button at x 0, with
			// y unchanged.
			if (Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.sceneType == MultiQuestSceneManager.SelectSceneType.Create &&
			   Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.selectedQuestType == MultiQuestSceneManager.SelectQuestType.Random) {
				this.enterButton.transform.localPosition = new Vector3 (180f, -184.19f);
				this.selectTypeRoot.SetActive (true);
			}
			else {
				this.enterButton.transform.localPosition = new Vector3 (0f, -184.19f);
				this.selectTypeRoot.SetActive (false);
			}
		}

		/// <summary>
		/// 参加する.
		/// </summary>
		public void OnEntry () {
			// SelectSceneType has only Create and Join, so each scene type is handled. A joiner
			// goes to Numbers when IsFriend is true and to RoomList otherwise.
			switch (Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.sceneType) {
				// 作成者の場合.
				case MultiQuestSceneManager.SelectSceneType.Create:
					// マッチング画面を参加者募集中にする.
					Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent (MultiQuestSceneManager.SceneSendKey.Matching);
					break;
				// 参加者の場合.
				case MultiQuestSceneManager.SelectSceneType.Join:
					// 友達解禁の場合.
					if (MultiQuestSceneManager.IsFriend) {
						// 番号選択画面に遷移.
						Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent (MultiQuestSceneManager.SceneSendKey.Numbers);
					}
					else {
						// 参加者募集中画面へ遷移.
						Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent (MultiQuestSceneManager.SceneSendKey.RoomList);
					}
					break;
			}
		}
	
		/// <summary>
		/// 初級ボタンを押したときの処理.
		/// </summary>
		public void OnBeginner () {
			// Both stores are written, then SetupTypeSelectButton reads the string back, sets the
			// enum again and updates the sprites.
			Nordatro.GameData.MultiSelectType = "Normal";
			Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.selectRecruitType = MultiQuestSceneManager.SelectRecruitType.Normal;
			SetupTypeSelectButton ();
		}
	
		/// <summary>
		/// 上級ボタンを押したときの処理.
		/// </summary>
		public void OnSenior () {
			// Mirrors OnBeginner with the "Higher" string and enum value.
			Nordatro.GameData.MultiSelectType = "Higher";
			Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.selectRecruitType = MultiQuestSceneManager.SelectRecruitType.Higher;
			SetupTypeSelectButton ();
		}
	
		/// <summary>
		/// 募集タイプを設定する.
		/// </summary>
		private void SetupTypeSelectButton () {
			// アニメーションの時間.
			float animTime = 0.01f;
			// Only "Normal" and "Higher" match. Any other value, including an unset one, leaves
			// the sprites, the sword and the enum unchanged.
			switch (Nordatro.GameData.MultiSelectType) {
				case "Normal":
					Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.selectRecruitType = MultiQuestSceneManager.SelectRecruitType.Normal;
					this.beginnerButton.sprite = this.beginnerOn;
					this.seniorButton.sprite = this.seniorOff;
					this.sword.sprite = this.beginnerSword;
					// LeanTween moves the sword's local X over animTime (0.01 s), so the jump is
					// nearly instant.
					LeanTween.moveLocalX (this.sword.gameObject, -157.75f, animTime); 
					break;
				case "Higher":
					Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.selectRecruitType = MultiQuestSceneManager.SelectRecruitType.Higher;
					this.beginnerButton.sprite = this.beginnerOff;
					this.seniorButton.sprite = this.seniorOn;
					this.sword.sprite = this.seniorSword;
					LeanTween.moveLocalX (this.sword.gameObject, -124.5f, animTime); 
					break;
			}
		}
	}
}
