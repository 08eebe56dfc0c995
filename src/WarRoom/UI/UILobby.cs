/*
 * Lists lobby rooms through a reused scroll with one row more than the room ids in
 * WarRoomManager.Data, and refreshes each cached RoomItem's image every frame. MemberSort flips
 * the guild-member sort flag, rebuilds the room list with it and runs Setup again. Reload only
 * sends the Reload event.
 */
using UnityEngine;
using Nordatro;
using UnityEngine.UI;
using Global.UI;
using System.Collections.Generic;

namespace WarRoom.UI
{
	public class UILobby : MonoBehaviour
	{
		[SerializeField] private ReuseScroll reuseScroll = null;
		[SerializeField] private Image guildButton = null;
		[SerializeField] private GameObject header = null;
		[SerializeField] private Text areaName = null;

		[SerializeField] private Sprite[] buttonSprites = null;

		private List<RoomItem> items = new List<RoomItem>();

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		void Update()
		{
			for (int i = 0; i < items.Count; i++)
			{
				items[i].UpdateImage();
			}
		}

		public void Setup()
		{
			areaName.text = WarRoomManager.State.SearchAreaName;
			// The header is hidden when the search area name is null or empty.
			header.SetActive(!string.IsNullOrEmpty(areaName.text));

			var gms = GameData.MultiGuildMemberSort;
			guildButton.sprite = !gms ? buttonSprites[0] : buttonSprites[1];
			guildButton.SetNativeSize();

			reuseScroll.InitPanel();
			reuseScroll.Setup(WarRoomManager.Data.RoomSortIds.Length + 1);

			// The RoomItem cache is rebuilt from the scroll's current list items, so Update
			// touches only live rows.
			items.Clear();
			foreach (RectTransform item in reuseScroll.ListItems)
			{
				items.Add(item.GetComponent<RoomItem>());
			}
		}

		public void MemberSort()
		{
			GameData.MultiGuildMemberSort = !GameData.MultiGuildMemberSort;
			WarRoomManager.Data.CreateRoomList(GameData.MultiGuildMemberSort);
			Setup();
		}

		public void Reload()
		{
			WarRoomManager.State.SendEvent(WarRoom.Task.EventKey.Reload);
		}
	}
}
