/*
 * Chat input bar: it shows the sender name, loads and shows the assistant weapon's face icon, and
 * blocks sending while the chat manager is transmitting. SetActive(true) queues the icon load and
 * picks the input label, Update polls for the texture and the transmission state, and OnSubmit
 * passes the typed text to the manager with an id chosen from the current chat type.
 */
namespace LogChatEngine.UI
{
	using Nordatro;
	using UnityEngine;
	using UnityEngine.UI;

	public class InputMessage : MonoBehaviour
	{
		[SerializeField]
		private UIInput uiInput;
		[SerializeField]
		private Text nameText;
		[SerializeField]
		private Text inputText;
		[SerializeField]
		private RawImage faceIcon;
		[SerializeField]
		private BoxCollider boxCollider;
		/// <summary>
		/// Used by SetName: a type name "World" and a user name "Player" give "[World](Player)".
		/// </summary>
		private const string NameFormat = "[{0}]({1})";
		private int weaponId;

		private void Update()
		{
			// LoadQueue only queues the load, so each frame retries GetTexture; a null texture
			// leaves the icon disabled and the retry continues.
			if (0 < this.weaponId && !this.faceIcon.enabled)
			{
				this.faceIcon.texture = ChatManager.Asset.GetTexture(this.weaponId);
				this.faceIcon.enabled = (this.faceIcon.texture != null);
			}
			// A collider state equal to IsTransmission is stale, so it is flipped only when the
			// state changes.
			if (this.boxCollider.enabled == SingletonMonoBehaviour<ChatManager>.Instance.IsTransmission)
			{
				this.InputEnable(!SingletonMonoBehaviour<ChatManager>.Instance.IsTransmission);
			}
		}

		private void InputEnable(bool value)
		{
			this.boxCollider.enabled = value;
			this.inputText.text = ((!value) ? ":メッセージ送信中..." : ":メッセージを送る");
		}

		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
			if (value)
			{
				this.weaponId = GameData.AssistantWeaponId;
				if (0 < this.weaponId)
				{
					ChatManager.Asset.LoadQueue(this.weaponId);
				}
				this.InputEnable(!SingletonMonoBehaviour<ChatManager>.Instance.IsTransmission);
			}
			else
			{
				this.weaponId = 0;
				this.uiInput.value = string.Empty;
				this.faceIcon.enabled = false;
				this.faceIcon.texture = null;
			}
		}

		public void SetName(string typeName, string userName)
		{
			this.nameText.text = string.Format(InputMessage.NameFormat, typeName, userName);
		}

		public void OnSubmit()
		{
			if (string.IsNullOrEmpty(this.uiInput.value))
			{
				return;
			}
			// Area sends with the chat area and Guild with the guild id; every other type sends
			// with 0.
			int chatid = 0;
			ChatType currentType = SingletonMonoBehaviour<ChatManager>.Instance.CurrentType;
			if (currentType != ChatType.Area)
			{
				if (currentType == ChatType.Guild)
				{
					chatid = GameData.GuildID;
				}
			}
			else
			{
				chatid = GameData.ChatArea;
			}
			SingletonMonoBehaviour<ChatManager>.Instance.SetMessage(currentType, this.uiInput.value, chatid);
			this.uiInput.value = string.Empty;
		}
	}
}
