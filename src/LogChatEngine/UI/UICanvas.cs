/*
 * Chat screen root that exposes its input bar, tabs and per-type drag colliders, and drives the
 * animators for the chat view, the area name balloon and one loading indicator per chat type. Type
 * switches, by enum or by name, go through ChatManager.SetType. HideChatView is a coroutine that
 * plays the hide animation and deactivates the view once it ends.
 */
namespace LogChatEngine.UI
{
	using Nordatro;
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;

	public class UICanvas : MonoBehaviour
	{
		[SerializeField]
		private GameObject receiver;
		[SerializeField]
		private InputMessage inputMessage;
		[SerializeField]
		private TabButton[] tabs;
		[SerializeField, Space(10f)]
		private Animator areaAnimator;
		[SerializeField]
		private RectTransform areaBalloon;
		[SerializeField]
		private Text areaName;
		[SerializeField, Space(10f)]
		private BoxCollider worldDrag;
		[SerializeField]
		private BoxCollider areaDrag;
		[SerializeField]
		private BoxCollider guildDrag;
		[SerializeField]
		private BoxCollider spellDrag;
		[SerializeField]
		private BoxCollider noticeDrag;
		[SerializeField]
		private BoxCollider questionDrag;
		[SerializeField, Space(10f)]
		private Animator worldLoading;
		[SerializeField]
		private Animator areaLoading;
		[SerializeField]
		private Animator guildLoading;
		[SerializeField]
		private Animator spellLoading;
		[SerializeField]
		private Animator noticeLoading;
		[SerializeField]
		private Animator questionLoading;
		[SerializeField]
		private Animator chatView;

		public GameObject Receiver
		{
			get
			{
				return this.receiver;
			}
		}

		public InputMessage Input
		{
			get
			{
				return this.inputMessage;
			}
		}

		public TabButton[] Tabs
		{
			get
			{
				return this.tabs;
			}
		}

		public BoxCollider WorldDrag
		{
			get
			{
				return this.worldDrag;
			}
		}

		public BoxCollider AreaDrag
		{
			get
			{
				return this.areaDrag;
			}
		}

		public BoxCollider GuildDrag
		{
			get
			{
				return this.guildDrag;
			}
		}

		public BoxCollider SpellDrag
		{
			get
			{
				return this.spellDrag;
			}
		}

		public BoxCollider NoticeDrag
		{
			get
			{
				return this.noticeDrag;
			}
		}

		public BoxCollider QuestionDrag
		{
			get
			{
				return this.questionDrag;
			}
		}

		public void SetActive(bool value)
		{
			this.chatView.gameObject.SetActive(value);
			if (value)
			{
				// Clears the IsHide flag that HideChatView sets before it deactivates the view.
				this.chatView.SetBool("IsHide", false);
			}
		}

		public void SetLoading(ChatType type, bool value)
		{
			// Types with no loading animator, such as Standby, are ignored.
			switch (type)
			{
			case ChatType.World:
				this.worldLoading.SetBool("IsShow", value);
				break;
			case ChatType.Area:
				this.areaLoading.SetBool("IsShow", value);
				break;
			case ChatType.Guild:
				this.guildLoading.SetBool("IsShow", value);
				break;
			case ChatType.Spell:
				this.spellLoading.SetBool("IsShow", value);
				break;
			case ChatType.Notice:
				this.noticeLoading.SetBool("IsShow", value);
				break;
			case ChatType.Question:
				this.questionLoading.SetBool("IsShow", value);
				break;
			}
		}

		public void SetArea(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				// An empty or null name only hides the balloon, and only when its animator is
				// active and enabled.
				if (this.areaAnimator.isActiveAndEnabled)
				{
					this.areaAnimator.SetBool("IsShow", false);
				}
			}
			else
			{
				this.areaAnimator.SetBool("IsShow", true);
				this.areaName.text = text;
				Vector2 sizeDelta = this.areaBalloon.sizeDelta;
				// The balloon follows the text width plus 20: a preferredWidth of 120 gives a
				// balloon 140 wide.
				sizeDelta.x = this.areaName.preferredWidth + 20f;
				this.areaBalloon.sizeDelta = sizeDelta;
			}
		}

		public IEnumerator HideChatView()
		{
			if (!this.chatView.gameObject.activeSelf)
			{
				yield break;
			}
			this.chatView.SetBool("IsHide", true);
			// Waits at least one frame for IsHide to take effect, keeps waiting while the animator
			// is in Show or in Hide before its first loop ends, and stops on any other state.
			for (;;)
			{
				yield return null;
				AnimatorStateInfo info = this.chatView.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Show"))
				{
					continue;
				}
				if (info.IsName("Hide") && info.normalizedTime < 1f)
				{
					continue;
				}
				break;
			}
			this.SetActive(false);
		}

		public void SwitchType(string type)
		{
			ChatType chatType;
			// Names that do not parse as a ChatType are ignored.
			if (EnumCommon.TryParse<ChatType>(type, out chatType))
			{
				this.SwitchType(chatType);
			}
		}

		public void SwitchType(ChatType type)
		{
			ChatManager.SetType(type);
		}
	}
}
