/*
 * Spell confirmation dialog: Show stores the serial id and text and opens it with its receiver,
 * and OnButton either sends the text as a Spell message with that serial id or returns chat to
 * Standby, then starts the close animation. Update deactivates the dialog and receiver once the
 * Hide state has played through.
 */
namespace LogChatEngine.UI
{
	using Nordatro;
	using UnityEngine;
	using UnityEngine.UI;

	public class SpellConfirm : MonoBehaviour
	{
		[SerializeField]
		private Animator animator;
		[SerializeField]
		private GameObject receiver;
		[SerializeField]
		private Text messageText;
		private AnimatorStateInfo info;
		private int serialId;
		private string message;

		private void Update()
		{
			this.info = this.animator.GetCurrentAnimatorStateInfo(0);
			if (this.info.IsName("Hide") && 1f <= this.info.normalizedTime)
			{
				this.receiver.SetActive(false);
				this.SetActive(false);
			}
		}

		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		public void Show(int serialId, string text)
		{
			this.receiver.SetActive(true);
			this.SetActive(true);
			this.serialId = serialId;
			this.message = text;
			this.messageText.text = text;
		}

		public void OnButton(bool submit)
		{
			// Once IsClose is set, further taps are ignored.
			if (this.animator.GetBool("IsClose"))
			{
				return;
			}
			if (submit)
			{
				SingletonMonoBehaviour<ChatManager>.Instance.SetMessage(ChatType.Spell, this.message, this.serialId, this.serialId);
				SceneFront.TryShowLoading(true, true);
			}
			else
			{
				ChatManager.SetType(ChatType.Standby);
			}
			this.animator.SetBool("IsClose", true);
		}
	}
}
