/*
 * MP recovery popup that opens only when the diamond balance is above zero. Show first asks the
 * server for a transaction id, and opens and fills the popup only in that callback. Submit then
 * redeems the id through Execute or, for NotEnough, goes to the diamond shop. Closing is driven by
 * the animator: IsClose starts the hide, and Update deactivates the popup and its touch receiver
 * once Hide has played through.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Menu;

namespace SupplyEngine
{
    public class SupplyRecoveryConfirm : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private TouchReceiver receiver;

        AnimatorStateInfo info;


		[SerializeField] private Image submitButton;
		[SerializeField] private Text message;
		[SerializeField] private Text warning;
		[SerializeField] private Image gauge;
		[SerializeField] private Image itemIcon;
		[SerializeField] private Text mpValue;
		[SerializeField] private Text diamond;

		[SerializeField] private Sprite yesButton;
		[SerializeField] private Sprite shopButton;

		/// <summary>
		/// Issued by the server in Show and passed back unchanged by Execute.
		/// </summary>
		private int transactionId;

		private PopupType _type;
		public enum PopupType
		{
			Root,
			Standard,
			NotEnough,
		}


        public void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            // normalizedTime reaches 1 once the Hide state has played through one time.
            if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
            {
                receiver.SetActive(false);
				this.SetActive(false);
            }
        }

        public void SetActive(bool value)
    	{
			this.gameObject.SetActive(value);
        }

		public void Show(PopupType type)
		{
			// With no diamonds the server is not called; only a message is shown.
			if(0 < UserManager.diamond)
			{
				this._type = type;
				receiver.SetActive(true);

				SceneFront.TryShowLoading(true, true);

				ApiCall.ConfirmMpRecovery((response) =>
				{
					transactionId = response.transaction_id;

					SceneFront.TryShowLoading(false, true);
					SetActive(true);
					Setup(type);
				});
            }
			else
			{
				SceneFront.TryShowConfirm("ダイヤが不足しています", () => {});
			}
		}

		public void Submit()
		{
			// 再要求抑止
            if(animator.GetBool("IsClose"))
            {
                return;
            }

			animator.SetBool("IsClose", true);

			// Root and Standard both redeem the transaction; they differ only in the text Setup
			// shows.
			switch(this._type)
			{
				case PopupType.Root:
					Execute();
					break;
				case PopupType.Standard:
					Execute();
					break;
				case PopupType.NotEnough:
					SceneManager.TrySendEvent(SceneSendKey.DiamondShop);
					break;
			}
		}

		public void Cancel()
		{
			// Cancel only starts the hide animation; the transaction from Show is not redeemed.
			animator.SetBool("IsClose", true);
		}

		private void Execute()
		{
			SceneFront.TryShowLoading(true, true);

			ApiCall.ExecuteMpRecovery(this.transactionId, (result) =>
			{
				// Only the MP value is copied from the result; the diamond count shown in the
				// popup is not updated here.
				UserManager.mp = result.mp;

				SceneFront.TryShowLoading(false, true);
			});
		}

		private void Setup(PopupType type)
		{
			// テキストの内容
			switch(type)
			{
				case PopupType.Root:
				{
					this.message.text = "<color=#783E00>ダイヤモンドを</color>" +
                                       "<color=#FF0000>1</color>" +
                                       "<color=#783E00>個使用して\nMPを回復しますか？</color>";

					this.submitButton.sprite = yesButton;
					this.warning.gameObject.SetActive(false);
					break;
				}
				case PopupType.Standard:
				{
					this.message.text = "<color=#783E00>MPが不足しています\nダイヤモンドを</color>" +
                                       "<color=#FF0000>1</color>" +
                                       "<color=#783E00>個使用して\nMPを回復しますか？</color>";

					this.submitButton.sprite = yesButton;
					this.warning.gameObject.SetActive(false);
					break;
				}
				case PopupType.NotEnough:
				{
					this.message.text = "<color=#783E00>MPが不足しています\nダイヤモンドを</color>" +
                                       "<color=#FF0000>1</color>" +
                                       "<color=#783E00>個使用して\nMPを回復しますか？</color>";

					this.warning.text = "※ダイヤモンドが不足しています※";
					this.submitButton.sprite = shopButton;
					this.warning.gameObject.SetActive(true);
					break;
				}
			}

            this.message.SetNativeSize();
			this.submitButton.SetNativeSize();

			// UIの中身
			this.itemIcon.sprite = AssetLoad.ItemIcon.GetIcon("item_2003");
			this.itemIcon.SetNativeSize();

			// Gauge, diamond count and MP text reflect UserManager at the moment the server
			// response arrives.
			this.gauge.fillAmount = UserManager.MpRate;
			this.diamond.text = UserManager.diamond.ToString();
			this.mpValue.text = UserManager.MpString;
		}
    }
}
