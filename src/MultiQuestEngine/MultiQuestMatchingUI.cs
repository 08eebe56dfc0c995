/*
 * Runs the matching screen for a multiplayer quest room. It builds one frame and placeholder per
 * slot, then creates or joins a room through the API, and polls that room while the scene state is
 * "Matching". Update steps the CheckStatus coroutine by hand each frame. Each poll reads the room,
 * updates the owner's start button, and then either refreshes member tiles, starts battle loading,
 * or shows a message and leaves. Four structures keyed by slot index track each slot: parentList
 * holds frames, emptyList placeholders, memberObjectList member tiles and memberList the user ids
 * shown.
 */
using Global.UI;
using Nordatro;
using MultiQuestEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LogChatEngine;
using Menu;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace MultiQuestEngine
{
	public class MultiQuestMatchingUI : MonoBehaviour
	{
		[SerializeField]
		private GameObject matchingRoot;
		[SerializeField]
		private GameObject userParent;
		[SerializeField]
		private GameObject matchingUserPrefab;
		[SerializeField]
		private GameObject emptyMatchingUser;
		[SerializeField]
		private GameObject matchingUserFramePrefab;
		[SerializeField]
		private GameObject loadingIconPrefab;
		[SerializeField]
		private Text number;
		[SerializeField]
		private GameObject header;
		[SerializeField]
		private InputNumbers inputNumbers;
		[SerializeField]
		private ButtonEvent button;
		[SerializeField]
		private ButtonEvent toGuildButton;
		/// <summary>
		/// Number of member slots; memberList starts with this length and Destroy recreates it with
		/// the same length.
		/// </summary>
		private int memberLimit = 4;
		/// <summary>
		/// Set while a room request or poll is in progress; CreateRoom returns early while it is
		/// true, and MakeMatchingUsers, LeaveRoom and Destroy clear it.
		/// </summary>
		private bool waiting = false;
		/// <summary>
		/// Poll enumerator advanced by Update, not started with StartCoroutine, so
		/// StopAllCoroutines does not affect it; setting it to null discards the poll.
		/// </summary>
		private IEnumerator checkStatus = null;
		/// <summary>
		/// Set by CreateRoom on the create path and cleared by the room callbacks; while true,
		/// Update does not poll.
		/// </summary>
		private bool creating = false;
		private Dictionary<int, Transform> parentList = new Dictionary<int, Transform>();
		private Dictionary<int, GameObject> emptyList = new Dictionary<int, GameObject>();
		/// <summary>
		/// User id shown in each slot, with 0 for an empty slot; MakeMatchingUsers compares it with
		/// the server list to detect new or changed members.
		/// </summary>
		private int[] memberList = new int[4];
		private Dictionary<int, GameObject> memberObjectList = new Dictionary<int, GameObject>();
		public bool Creating
		{
			get
			{
				return this.creating;
			}
			set
			{
				this.creating = value;
			}
		}
		/// <summary>
		/// The first frame in the Matching state only creates the enumerator, and later frames
		/// advance it one step each. When it finishes it becomes null, so the next frame starts a
		/// fresh poll. Leaving the state or starting creation drops a poll mid-run.
		/// </summary>
		private void Update()
		{
			if (Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.CurrentStateName == "Matching" && !this.creating)
			{
				if (this.checkStatus == null)
				{
					this.checkStatus = this.CheckStatus();
					return;
				}
				if (!this.checkStatus.MoveNext())
				{
					this.checkStatus = null;
				}
				return;
			}
			else
			{
				this.checkStatus = null;
			}
		}
		/// <summary>
		/// One poll cycle. It yields each frame until GetRoom's callback fires, acts on the room
		/// status, then waits room_reload_interval seconds before finishing, which spaces the
		/// requests. For example, an interval of 3 gives at least 3 seconds between requests. A
		/// null room ends the cycle at once, so Update starts another request on the following
		/// frames.
		/// </summary>
		private IEnumerator CheckStatus()
		{
			this.waiting = true;
			bool isApi = true;
			Model.Room roomData = null;
			ApiCall.GetRoom(GameData.QuestRoom, delegate(Model.Room data)
			{
				roomData = data;
				isApi = false;
			});
			while (isApi)
			{
				yield return null;
			}
			if (roomData == null)
			{
				yield break;
			}
			// Fixed fallback text, replaced by the server's error_message when one is present.
			string message = "ホストが抜けたためルームから退出します";
			if (!string.IsNullOrEmpty(roomData.error_message))
			{
				message = roomData.error_message;
			}
			// Runs before the status check, so the owner's button follows the member count even on
			// a poll that ends up leaving.
			this.CheckMemberNum(roomData);
			Debug.Log(roomData.status);
			string text = roomData.status;
			// "LoadStart" sends BattleLoad. "Matching" refreshes tiles only while the owner is
			// still listed among the members. "Full", any other status, and a missing owner all
			// show the message and leave on confirm.
			if (!(text == "Matching"))
			{
				if (!(text == "LoadStart"))
				{
					if (!(text == "Full"))
					{
						SceneFront.TryShowAccident(message, delegate
						{
							this.LeaveRoom();
						});
					}
					else
					{
						SceneFront.TryShowAccident(message, delegate
						{
							this.LeaveRoom();
						});
					}
				}
				else
				{
					Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.BattleLoad);
				}
			}
			else if (roomData.members.Any((User member) => member.id == roomData.owner_user.id))
			{
				// Started separately rather than awaited, so tile building overlaps the reload
				// wait below.
				base.StartCoroutine(this.MakeMatchingUsers(roomData.members));
			}
			else
			{
				SceneFront.TryShowAccident(message, delegate
				{
					this.LeaveRoom();
				});
			}
			// Uses realtimeSinceStartup, so the wait is not affected by Time.timeScale.
			float timer = Time.realtimeSinceStartup + roomData.room_reload_interval;
			while (Time.realtimeSinceStartup < timer)
			{
				yield return null;
			}
			yield break;
		}
		/// <summary>
		/// Clears the displayed room number and the keypad input, then sends the scene back to
		/// Ready.
		/// </summary>
		private void LeaveRoom()
		{
			this.waiting = false;
			this.number.text = string.Empty;
			this.inputNumbers.Setup(string.Empty);
			Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.Ready);
		}
		/// <summary>
		/// Only the room owner's button changes. With more than one member it is enabled and white;
		/// when the owner is alone it is marked taboo and grey. Non-owners, or a room with no
		/// owner_user, leave the button as it is.
		/// </summary>
		private void CheckMemberNum(Model.Room room)
		{
			if (room.owner_user == null)
			{
				return;
			}
			bool flag = room.owner_user.id == UserManager.userId;
			if (!flag)
			{
				return;
			}
			if (room.members.Count<User>() > 1)
			{
				this.button.SetTaboo(false);
				this.button.GetComponent<Image>().color = Color.white;
			}
			else
			{
				this.button.SetTaboo(true);
				this.button.GetComponent<Image>().color = Color.gray;
			}
		}
		/// <summary>
		/// Always hides the header; SetupHeader shows it again for Friend rooms once a room number
		/// is known.
		/// </summary>
		public void RootEnable(bool value)
		{
			this.number.text = string.Empty;
			this.matchingRoot.SetActive(value);
			this.header.SetActive(false);
		}
		private void SetupHeader(string number)
		{
			this.number.text = number;
			if (Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.selectedQuestType == MultiQuestSceneManager.SelectQuestType.Friend)
			{
				this.header.SetActive(true);
			}
			else
			{
				this.header.SetActive(false);
			}
		}
		/// <summary>
		/// Order matters: MakeEmpty skips slots without a frame, so the frames must exist before
		/// the placeholders. The room request comes last, once the slots are ready to receive
		/// members.
		/// </summary>
		public void Setup()
		{
			this.button.SetTaboo(true);
			this.button.GetComponent<Image>().color = Color.gray;
			this.MakeParent();
			this.MakeEmpties();
			this.CreateRoom();
		}
		public void OnEnter()
		{
			Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.BattleLoad);
		}
		/// <summary>
		/// A room id of 0 or less means no room, so nothing is sent; otherwise QuitRoomCallback
		/// tears the screen down after the API replies.
		/// </summary>
		public void OnCancel()
		{
			if (GameData.QuestRoom <= 0)
			{
				return;
			}
			ApiCall.QuitRoom(GameData.QuestRoom, new System.Action<EmptyResponse>(this.QuitRoomCallback));
		}
		/// <summary>
		/// The integer Random.Range excludes its upper bound, so the index falls in 0..Count-1. The
		/// chosen template gets the quest name as {0} and the displayed room number as {1}.
		/// </summary>
		public void OnSendGuildButton()
		{
			int index = Random.Range(0, MasterData.MultiMessageTemplates.Count);
			string message = string.Format(MasterData.MultiMessageTemplates[index], GameData.QuestName, this.number.text);
			Nordatro.SingletonMonoBehaviour<ChatManager>.TryAction(delegate(ChatManager manager)
			{
				manager.SetMessage(ChatType.Guild, message, GameData.GuildID);
				manager.CurrentReload();
				SceneFront.TryShowConfirm("ギルメンに呼びかけました", delegate
				{
				});
			});
		}
		/// <summary>
		/// Friend rooms return to number entry; any other room type returns to Ready.
		/// </summary>
		private void QuitRoomCallback(EmptyResponse response)
		{
			this.Destroy();
			MultiQuestSceneManager.Instance.NumbersUI.ResetNumber();
			if (MultiQuestSceneManager.IsFriend)
			{
				Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.Numbers);
			}
			else
			{
				Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.Ready);
			}
		}
		private void MakeEmpties()
		{
			for (int i = 0; i < this.memberLimit; i++)
			{
				this.MakeEmpty(i);
			}
		}
		/// <summary>
		/// Adds a placeholder only when the slot has a frame, and records it in emptyList under the
		/// slot index.
		/// </summary>
		private void MakeEmpty(int num)
		{
			if (this.parentList.ContainsKey(num))
			{
				GameObject gameObject = Object.Instantiate<GameObject>(this.emptyMatchingUser);
				gameObject.transform.SetParent(this.parentList[num]);
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				this.emptyList[num] = gameObject;
			}
		}
		/// <summary>
		/// Frames are added under userParent; the grid is repositioned after a short delay instead
		/// of immediately.
		/// </summary>
		private void MakeParent()
		{
			for (int i = 0; i < this.memberLimit; i++)
			{
				GameObject gameObject = Object.Instantiate<GameObject>(this.matchingUserFramePrefab);
				gameObject.transform.SetParent(this.userParent.transform);
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				this.parentList[i] = gameObject.transform;
			}
			base.StartCoroutine(this.Reposition());
		}
		/// <summary>
		/// Compares each slot index with the server's member list. Example: with memberList
		/// [5,0,0,0] and users with ids [5,8], slot 0 already shows 5 and is left alone. Slot 1's
		/// id 8 is new, so its placeholder is replaced by a tile. Slots 2 and 3 lie past the list
		/// and keep their placeholders.
		/// </summary>
		private IEnumerator MakeMatchingUsers(User[] users)
		{
			for (int i = 0; i < this.memberLimit; i++)
			{
				if (users != null && i < users.Length)
				{
					// The id is not shown in any slot yet; slots are filled only while the member
					// count fits within memberLimit.
					if (System.Array.IndexOf<int>(this.memberList, users[i].id) == -1 && users.Length <= this.memberLimit)
					{
						if (this.emptyList.ContainsKey(i))
						{
							UnityEngine.Object.Destroy(this.emptyList[i]);
							this.emptyList.Remove(i);
						}
						if (this.memberObjectList.ContainsKey(i))
						{
							UnityEngine.Object.Destroy(this.memberObjectList[i]);
						}
						this.memberList[i] = users[i].id;
						if (this.parentList.ContainsKey(i))
						{
							// Waiting on the tile coroutine builds tiles one slot at a time, in
							// index order.
							yield return base.StartCoroutine(this.MakeMatchingUser(users[i], this.parentList[i], i));
						}
					}
					else if (users.Length <= this.memberLimit && this.memberList[i] != 0 && this.memberList[i] != users[i].id)
					{
						// The slot shows a different user than the server now lists at this index,
						// for example after members shift, so the old tile is swapped for the new
						// one.
						UnityEngine.Object.Destroy(this.memberObjectList[i]);
						this.MakeEmpty(i);
						this.memberList[i] = users[i].id;
						if (this.parentList.ContainsKey(i))
						{
							yield return base.StartCoroutine(this.MakeMatchingUser(users[i], this.parentList[i], i));
							// MakeEmpty above put a placeholder back during the swap; it is
							// removed after the new tile is ready, together with its emptyList key.
							UnityEngine.Object.Destroy(this.emptyList[i]);
							this.emptyList.Remove(i);
						}
					}
				}
				else if (!this.emptyList.ContainsKey(i))
				{
					// The slot lies past the member count and has no placeholder: its tile is
					// removed, its id is reset to 0, and the placeholder is restored.
					if (this.memberObjectList.ContainsKey(i))
					{
						Object.Destroy(this.memberObjectList[i]);
					}
					System.Array.Clear(this.memberList, i, 1);
					this.MakeEmpty(i);
				}
			}
			// Cleared only after every slot has been processed, so CreateRoom stays blocked for
			// the whole refresh.
			this.waiting = false;
			yield break;
		}
		/// <summary>
		/// The tile is registered in memberObjectList before loading, so a later refresh can find
		/// and replace it. It stays hidden while a loading icon, scaled 1.5, sits in the frame
		/// until matchingUser.Setup completes. The tile is shown only if its component still
		/// exists, since Unity's equality treats a destroyed object as null.
		/// </summary>
		private IEnumerator MakeMatchingUser(User user, Transform parent, int num)
		{
			GameObject newObj = Object.Instantiate<GameObject>(this.matchingUserPrefab);
			base.StartCoroutine(this.Reposition());
			newObj.transform.SetParent(parent);
			newObj.transform.localPosition = new Vector3(-5f, 30f, 0f);
			newObj.transform.localScale = Vector3.one;
			this.memberObjectList[num] = newObj;
			MatchingUser matchingUser = newObj.GetComponent<MatchingUser>();
			matchingUser.ParentActive(false);
			yield return new WaitForEndOfFrame();
			GameObject icon = Object.Instantiate(this.loadingIconPrefab) as GameObject;
			icon.transform.parent = parent;
			icon.transform.localPosition = Vector3.zero;
			icon.transform.localScale = Vector3.one * 1.5f;
			icon.SetActive(true);
			yield return base.StartCoroutine(matchingUser.Setup(user));
			Object.Destroy(icon);
			if (matchingUser != null)
			{
				matchingUser.ParentActive(true);
			}
			yield break;
		}
		private IEnumerator Reposition()
		{
			yield return new WaitForSeconds(0.1f);
			this.userParent.GetComponent<UIGrid>().Reposition();
			yield break;
		}
		/// <summary>
		/// Stops the coroutines started with StartCoroutine, resets slot ids and maps, and destroys
		/// every child of userParent, frames included. Setup must run again to rebuild the slots.
		/// </summary>
		public void Destroy()
		{
			base.StopAllCoroutines();
			this.parentList.Clear();
			this.emptyList.Clear();
			this.memberList = new int[this.memberLimit];
			this.waiting = false;
			foreach (Transform transform in this.userParent.transform)
			{
				Object.Destroy(transform.gameObject);
			}
			this.checkStatus = null;
		}
		/// <summary>
		/// Ignored while waiting. On the create scene, recruit type Higher creates a Senior room
		/// and Normal a Beginner room. Otherwise only Friend rooms send a request, joining
		/// GameData.QuestRoom. The guild button appears only for Friend rooms when the user has a
		/// guild.
		/// </summary>
		public void CreateRoom()
		{
			if (this.waiting)
			{
				return;
			}
			this.button.SetTaboo(true);
			this.button.GetComponent<Image>().color = Color.gray;
			this.waiting = true;
			int selectQuestId = MultiQuestSceneManager.Data.SelectQuestId;
			int diff = DifficultyData.Get(selectQuestId);
			bool isFriend = MultiQuestSceneManager.Instance.selectedQuestType == MultiQuestSceneManager.SelectQuestType.Friend;
			bool flag = MultiQuestSceneManager.Instance.sceneType == MultiQuestSceneManager.SelectSceneType.Create;
			bool flag2 = UserManager.Guild != null;
			this.toGuildButton.gameObject.SetActive(isFriend && flag2);
			if (flag)
			{
				this.creating = true;
				switch (Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.selectRecruitType)
				{
				case MultiQuestSceneManager.SelectRecruitType.Higher:
					ApiCall.CreateRoom(selectQuestId, diff, isFriend, Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.ReadyUI.SelectDeckSeq, ApiCall.RoomCategory.Senior, new System.Action<Model.Room>(this.CreateRoomCallback));
					break;
				case MultiQuestSceneManager.SelectRecruitType.Normal:
					ApiCall.CreateRoom(selectQuestId, diff, isFriend, Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.ReadyUI.SelectDeckSeq, ApiCall.RoomCategory.Beginner, new System.Action<Model.Room>(this.CreateRoomCallback));
					break;
				}
			}
			else if (isFriend)
			{
				int questRoom = GameData.QuestRoom;
				ApiCall.EnterRoom(questRoom, Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.ReadyUI.SelectDeckSeq, new System.Action<Model.Room>(this.EnterRoomCallback));
			}
		}
		/// <summary>
		/// Stores the new room id and quest name for later calls such as OnCancel and
		/// OnSendGuildButton. It then fills the slots and clears creating so that polling can
		/// begin.
		/// </summary>
		private void CreateRoomCallback(Model.Room room)
		{
			Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.GeneralUI.SetHeader(room.quest.name);
			this.CheckMemberNum(room);
			this.SetupHeader(room.number);
			GameData.QuestRoom = room.id;
			GameData.DungeonName = string.Empty;
			GameData.QuestName = room.quest.name;
			base.StartCoroutine(this.MakeMatchingUsers(room.members));
			this.creating = false;
		}
		/// <summary>
		/// "Full" shows a fixed message and leaves. "NotFound" shows the server message, or the
		/// fallback when that message is empty. Any other status sets up the screen as creation
		/// does, except that the dungeon and quest names are left unchanged.
		/// </summary>
		private void EnterRoomCallback(Model.Room room)
		{
			string status = room.status;
			if (!(status == "Full"))
			{
				if (!(status == "NotFound"))
				{
					this.creating = false;
					MultiQuestSceneManager.Instance.GeneralUI.SetHeader(room.quest.name);
					this.CheckMemberNum(room);
					this.SetupHeader(room.number);
					GameData.QuestRoom = room.id;
					base.StartCoroutine(this.MakeMatchingUsers(room.members));
				}
				else
				{
					string text = (room.error_message == string.Empty) ? "ホストが抜けたためルームから退出します" : room.error_message;
					this.creating = false;
					SceneFront.TryShowAccident(text, delegate
					{
						this.LeaveRoom();
					});
				}
			}
			else
			{
				SceneFront.TryShowAccident("人数オーバーです", delegate
				{
					this.LeaveRoom();
				});
				this.creating = false;
			}
		}
	}
}
