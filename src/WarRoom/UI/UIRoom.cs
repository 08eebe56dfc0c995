/*
 * Shows a room's members, submit button and banner, and reacts to membership changes. Setup clears
 * every member slot, records the current member ids, fills the slots and sets the button. Refresh
 * repeats only those last two steps on later updates. SetMember diffs new ids against the recorded
 * ones to play a join or leave sound, so Setup must run before the first Refresh. Limited rooms
 * show the room number and, for guild members, prepare a random call-out; other rooms show the
 * area banner.
 */
using UnityEngine;
using Material = UnityEngine.Material;
using Model;
using System;
using Nordatro;
using Sound = Nordatro.Sound;
using UnityEngine.UI;
using Global.UI;
using LogChatEngine;
using System.Linq;

namespace WarRoom.UI
{
	/// <summary>
	/// ルーム情報
	/// </summary>
	public class UIRoom : MonoBehaviour
	{

		[SerializeField] private GameObject areaObject = null;
		[SerializeField] private GameObject recruitObject = null;
		[SerializeField] private GameObject cautionObject = null;

		[SerializeField] private RectTransform buttonRect = null;

		[SerializeField] private ButtonEvent guilButton = null;
		[SerializeField] private ButtonEvent cancelButton = null;
		[SerializeField] private ButtonEvent submitButton = null;

		[SerializeField] private Material grayscale = null;

		[SerializeField] private Text roomNumber = null;
		[SerializeField] private RawImage areaBanner = null;

		[SerializeField] private Member[] members = null;

		[SerializeField] private Sprite[] submitSprites = null;

		private string postMessage = null;

		/// <summary>
		/// Member ids from the previous update; SetMember diffs against this array and then
		/// replaces it.
		/// </summary>
		private int[] userIds = null;
		void Update()
		{
			for (int i = 0; i < members.Length; i++)
			{
				members[i].UpdateImage();
			}
		}

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void Setup(Model.Room room)
		{

			for (int i = 0; i < members.Length; i++)
			{
				members[i].Setup(null);
			}

			// Seeded from the room itself, so the first SetMember sees no difference and plays no
			// sound.
			userIds = (from m in room.members select m.id).ToArray();

			SetMember(room);
			ButtonCheck(room);

			cautionObject.SetActive(room.quest.divergent);

			guilButton.SetActive(false);

			if (room.limited)
			{
				areaObject.SetActive(false);
				recruitObject.SetActive(true);

				roomNumber.text = room.number;

				if (0 < GameData.GuildID)
				{
					guilButton.SetActive(true);

					// A random template is filled with the quest name as {0} and the room number
					// as {1}; OnGuildMessage posts the result to guild chat.
					var count = MasterData.MultiMessageTemplates.Count;
					var index = UnityEngine.Random.Range(0, count);
					var template = MasterData.MultiMessageTemplates[index];

					postMessage = string.Format(template, new object[] { room.quest.name, room.number });
				}

			}
			else
			{
				areaObject.SetActive(true);
				recruitObject.SetActive(false);

				var texId = room.area.texture_id;
				areaBanner.texture = WarRoomManager.Asset.AreaBanner(texId);
				areaBanner.SetNativeSize();
			}
			
		}

		public void Refresh(Model.Room room)
		{
			SetMember(room);
			ButtonCheck(room);
		}

		private void SetMember(Model.Room room)
		{
			var ids = (from m in room.members select m.id).ToArray();

			// A join takes priority: when members both joined and left, only the join sound plays,
			// with a vibration if room attention is on.
			if (0 < ids.Except(userIds).Count())
			{
				SoundController.PlaySE(Sound.SE.GirlIn);

				if (GameData.RoomAttention)
				{
					Handheld.Vibrate();
				}
			}
			else if (0 < userIds.Except(ids).Count())
			{
				SoundController.PlaySE(Sound.SE.Run);
			}

			userIds = ids;

			for (int i = 0; i < members.Length; i++)
			{
				if (i < room.members.Length)
				{
					// The owner gets the Owner layout in any slot; other members get Top in slots
					// 0 and 1 and Bottom after that. Slots beyond the member count are cleared.
					Member.StampLayout layout = Member.StampLayout.None;
					if(room.owner_user.id == room.members[i].id)
					{
						layout = Member.StampLayout.Owner;
					}
					else if(i < 2)
					{
						layout = Member.StampLayout.Top;
					}
					else
					{
						layout = Member.StampLayout.Bottom;
					}

					members[i].Setup(room.members[i],layout);
				}
				else
				{
					members[i].Setup(null);
				}
			}
		}

		private void ButtonCheck(Model.Room room)
		{
			if (room.IsOwner())
			{
				///続行が可能か？
				bool allow = room.quest.allow_solo;

				///誰か参加していれば、続行ボタン
				if (allow || 1 < room.members.Length)
				{
					submitButton.SetTaboo(false);
					submitButton.SetMaterial(null);
				}
				///誰も参加していなければ、押せない
				else
				{
					submitButton.SetTaboo(true);
					submitButton.SetMaterial(grayscale);
				}

				///部屋を作った人なら「戦へ」
				submitButton.SetImage(submitSprites[0], true);
			}
			else
			{
				///部屋を作った人じゃないなら、押せない
				submitButton.SetTaboo(true);
				submitButton.SetMaterial(null);

				///部屋を作った人じゃないなら「準備中」
				submitButton.SetImage(submitSprites[1], true);
			}
		}

		public void SetStamp(int userId, int textureId)
		{
			for (int i = 0; i < members.Length; i++)
			{
				if (members[i].UserId == userId)
				{
					members[i].UpdateStamp(textureId);
					break;
				}
			}
		}

		public void OnCancel()
		{
			WarRoomManager.State.RoomClose();
		}

		public void OnSubmit()
		{
			SceneFront.TryShowLoading(true,true);
			WarRoomManager.State.SendEvent(WarRoom.Task.EventKey.Battle);
		}

		public void OnStamp()
		{
			RectTransform root = GetComponent<RectTransform>();

			Vector2 max;
			// The stamp button's top-left corner is moved into this panel's space, and its
			// distance to the panel's bottom edge becomes the stamp list height.
			max = new Vector2(buttonRect.rect.xMin, buttonRect.rect.yMax);
			max = buttonRect.TransformPoint(max);
			max = root.InverseTransformPoint(max);

			float height = Mathf.Abs(root.rect.yMin - max.y);

			WarRoomManager.Front.StampList.SetActive(true);
			WarRoomManager.Front.StampList.Setup(height);
		}

		public void OnGuildMessage()
		{
			SingletonMonoBehaviour<ChatManager>.TryAction(manager => 
				{
					manager.SetMessage(ChatType.Guild, postMessage, GameData.GuildID,0);
				});

			SceneFront.TryShowConfirm("ギルメンに呼びかけました", null);
		}
	}
}
