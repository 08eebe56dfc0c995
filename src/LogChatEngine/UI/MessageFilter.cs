/*
 * Feeds a ListScrollRect with the chat messages of the selected ChatType and picks one of four
 * prefab templates per message from its message_type. It also triggers a reload when the list is
 * pulled down. Update uses two thresholds on the content's y position so that one pull fires one
 * reload.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace LogChatEngine.UI
{
	public class MessageFilter : MonoBehaviour, IContentFiller
	{
		enum MessageType {Player, Other, Notice, Footprint}
		[SerializeField] ListScrollRect scrollRect;
		[EnumLabel(typeof(MessageType)), SerializeField] GameObject[] prefabs;

		ChatType chatType;
		bool isReload;

		//------------------------

		void Awake()
		{
			// The prefabs are only templates for GetListItem to instantiate, so they are hidden
			// here.
			foreach(var p in prefabs) p.SetActive(false);
		}

		//------------------------

		void Update()
		{
			if(!isReload) {
				var pos = scrollRect.content.anchoredPosition;
				// Above 40 the reload fires once. isReload then stays set until the content
				// returns below 10, so jitter around a single threshold cannot fire it again.
				if(pos.y > 40f) {
					isReload = true;
					if(SingletonMonoBehaviour<LogChatEngine.ChatManager>.Instance.CurrentReload()) {
						ChatManager.UI.SetLoading(chatType, true);
					}
				}
			}
			if(isReload) {
				if(scrollRect.content.anchoredPosition.y < 10f) {
					isReload = false;
				}
			}
		}

		//------------------------

		public void Setup(ChatType type)
		{
			var reset = false;
			if(chatType != type) {
				chatType = type;
				reset = true;
			}
			RefreshContent();
			// The scroll position is reset only when the chat type actually changes.
			if(reset) ResetPosition();
		}

		//------------------------

		public void RefreshContent()
		{
			scrollRect.RefreshContent();
		}

		//------------------------

		public void ResetPosition()
		{
			scrollRect.GoToListItem(0);
			scrollRect.StopMovement();
		}

		//------------------------

		public int GetItemCount()
		{
			return ChatManager.Data.GetMessages(chatType).Count;
		}

		//------------------------

		public GameObject GetListItem(int index, int itemType, GameObject obj)
		{
			if(obj == null) {
				obj = Instantiate(prefabs[itemType]);
			}
			var item = obj.GetComponent<IMessage>();
			item.Setup(ChatManager.Data.GetMessages(chatType)[index], null);
			return obj;
		}

		//------------------------

		public int GetItemType(int index)
		{
			var m = ChatManager.Data.GetMessages(chatType)[index];
			var type = MessageType.Other;
			// The match ignores case. "Info" gives Notice (2), "Mine" gives Player (0),
			// "Footprint" gives Footprint (3), and anything else gives Other (1). The result
			// indexes prefabs, so the array order must follow the enum.
			if(string.Compare(m.message_type, "Info", true) == 0) { type = MessageType.Notice; }
			else if(string.Compare(m.message_type, "Mine", true) == 0) { type = MessageType.Player; }
			else if(string.Compare(m.message_type, "Footprint", true) == 0) { type = MessageType.Footprint; }

			return (int)type;
		}
	}
}
