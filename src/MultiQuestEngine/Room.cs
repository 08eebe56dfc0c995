/*
 * Displays one room in the room list and joins it on click. The Setup coroutine keeps the room
 * model, waits for the leader weapon texture, then fills in the owner's title and name, rank icon,
 * difficulty, quest name and the weapon's mature value. OnClick writes the room id and quest name
 * into GameData and calls ApiCall.EnterRoom with the deck chosen on the ready screen. Its callback
 * sets the header, and then either reports a failure and searches the room list again, or moves on
 * to matching.
 */
using Nordatro;
using Menu;
using Model;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
	/// <summary>
	/// 部屋リストUIの部屋データクラス.
	/// </summary>
	public class Room : MonoBehaviour
	{
		/// <summary>
		/// 称号と名前.
		/// </summary>
		[SerializeField]
		private Text titleAndName;
		/// <summary>
		/// クエスト名.
		/// </summary>
		[SerializeField]
		private Text questName;
		/// <summary>
		/// ランクアイコン.
		/// </summary>
		[SerializeField]
		private Image rankIcon;
		/// <summary>
		/// ランクのレクトトランスフォーム.
		/// </summary>
		[SerializeField]
		private RectTransform rankRect;
		/// <summary>
		/// ルナティック.
		/// </summary>
		[SerializeField]
		private Image lunatic;
		/// <summary>
		/// ハード.
		/// </summary>
		[SerializeField]
		private Image hard;
		/// <summary>
		/// ノーマル.
		/// </summary>
		[SerializeField]
		private Image normal;
		/// <summary>
		/// 奥義開眼数.
		/// </summary>
		[SerializeField]
		private Text karmaValue;
		/// <summary>
		/// リーダーの武器テクスチャ.
		/// </summary>
		[SerializeField]
		private RawImage leaderWeaponTexture;

		/// <summary>
		/// 部屋の実データ.
		/// </summary>
		private Model.Room room;

		/// <summary>
		/// 部屋をクリックした際のイベント.
		/// </summary>
		public void OnClick () {
			// クエスト情報を格納する.
			GameData.QuestRoom = this.room.id;
			// DungeonName is cleared because a multi-quest room has none.
			GameData.DungeonName = string.Empty;
			GameData.QuestName = this.room.quest.name;
			// APIを用いて部屋に入る.
			int roomId = GameData.QuestRoom;
			// The deck comes from ReadyUI.SelectDeckSeq, so the deck selection on the ready screen
			// is the one sent.
			ApiCall.EnterRoom (roomId, SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.ReadyUI.SelectDeckSeq, this.EnterRoomCallback);
		}

		/// <summary>
		/// 部屋に入るためのコールバック.
		/// </summary>
		/// <param name="room">Room.</param>
		private void EnterRoomCallback (Model.Room room) {
			
			// ヘッダーに名前を入れる
			if (room.quest != null) {
				// With no quest on the response, the header is set to an empty string.
				Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.GeneralUI.SetHeader (room.quest.name);
			}
			else {
				Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.GeneralUI.SetHeader (string.Empty);
			}

			// Only the exact strings "Full" and "NotFound" count as failures. Any other status,
			// including null, goes to Matching.
			switch (room.status) {
				case "Full":
					Nordatro.SceneFront.TryShowAccident ("人数オーバーです", delegate () {
						Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.RoomListUI.OnSearch();
					});
					break;
				case "NotFound":
					// For "NotFound" the server's error_message is shown, while "Full" uses a
					// fixed message. Both refresh the list when the message is dismissed.
					Nordatro.SceneFront.TryShowAccident (room.error_message, delegate () {
						Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.RoomListUI.OnSearch();
					});
					break;
				default :
					// マッチングへ移行
					SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent (MultiQuestSceneManager.SceneSendKey.Matching);
					break;

			}
		}

		/// <summary>
		/// 難易度のS設定.
		/// </summary>
		/// <param name="difficulty">Difficulty.</param>
		private void SetDifficulty (int difficulty) {
			// Only 1, 2 and 3 turn on an icon (normal, hard, lunatic); other values turn on none,
			// and no icon is turned off here.
			switch (difficulty) {
				case 1:
					// ノーマル.
					normal.gameObject.SetActive(true);
					break;
				case 2:
					// ハード
					hard.gameObject.SetActive(true);
					break;
				case 3:
					// ルナティック
					lunatic.gameObject.SetActive(true);
					break;
			}
		}

		/// <summary>
		/// 実データを設定する.
		/// </summary>
		/// <returns>The setup.</returns>
		/// <param name="room">Room.</param>
		public IEnumerator Setup (Model.Room room) {
			// 実データのコピー.
			this.room = room;
			// 武器のテクスチャは非表示にしておく.
			leaderWeaponTexture.enabled = false;

			// テクスチャを用意する.
			IEnumerator load = LoadWeapon (room.owner_user.leader_user_weapon);
			// The text fields stay unset until the weapon texture has arrived.
			while (load.MoveNext ()) {
				yield return null;
			}

			string title = "[" + room.owner_user.title.name + "]";
			string name = room.owner_user.name;

			// ランクアイコンの設定.
			Sprite rankSprite = Nordatro.UI.IconAtlas.RankIcon (room.owner_user.pvp_class_id);
			if (rankSprite != null) {
				rankIcon.enabled = true;
				rankIcon.sprite = rankSprite;
				rankIcon.SetNativeSize ();
			}
			else {
				rankIcon.enabled = false;
				// Without a rank sprite, the icon is hidden and the rect width is set to 6 while
				// its height is kept.
				rankRect.sizeDelta = new Vector2 (6f, rankRect.sizeDelta.y);
			}

			// 難易度の設定.
			int difficulty = room.difficulty;
			this.SetDifficulty (difficulty);

			// quest.nameはnullにはならないので対策を行わない.
			this.titleAndName.text = "<color=#D34948>" + title + "</color><color=#623838>" + name + "</color>";
			this.questName.text = room.quest.name;
			this.karmaValue.text = room.owner_user.leader_user_weapon.mature.ToString ();
		}

		/// <summary>
		/// 武器のテクスチャを設定する.
		/// </summary>
		/// <returns>The setup girls face.</returns>
		/// <param name="userWeapon">User weapon.</param>
		private IEnumerator LoadWeapon (UserWeapon userWeapon) {
			// テクスチャを用意する.
			Nordatro.Cache.GirlsFace.Load (userWeapon.weapon_id, userWeapon.IsBreak ());
			// Load is called once and Fetch is then polled every frame with no frame limit. The
			// texture is shown as soon as Fetch returns non-null.
			while (true) {
				// ロード中のため待つ.
				this.leaderWeaponTexture.texture = Nordatro.Cache.GirlsFace.Fetch (userWeapon.weapon_id, userWeapon.IsBreak ());
				if (this.leaderWeaponTexture.texture != null) {
					leaderWeaponTexture.enabled = true;
					break;
				}
				yield return null;
			}
		}
	}
}
