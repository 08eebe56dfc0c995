/*
 * A popup offering to spend a diamond to restore MP. Show checks the diamond balance and activates
 * the touch receiver. It then asks the server for a transaction id, and only after the response
 * does it show itself and fill its content for the chosen PopupType. Submit either runs the
 * recovery with that id or sends the diamond-shop scene event. Closing goes through the animator's
 * "IsClose" bool. Update hides the object and its receiver once the "Hide" state has played
 * through. Show must come before Submit so that _type and transactionId are set.
 */
#pragma warning disable 168
#pragma warning disable 219

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Nordatro.Sound;
using Menu;

namespace Nordatro
{
    public class SupplyRecoveryConfirm : MonoBehaviour
    {
        [SerializeField]
        Animator animator = null;
        [SerializeField]
        TouchReceiver receiver = null;
        [SerializeField]
        Image submitButton = null;
        [SerializeField]
        Text message = null;
        [SerializeField]
        Text warning = null;
        [SerializeField]
        Image gauge = null;
        [SerializeField]
        Image itemIcon = null;
        [SerializeField]
        Text mpValue = null;
        [SerializeField]
        Text diamond = null;
        [SerializeField]
        private Sprite yesButton = null;
        [SerializeField]
        private Sprite shopButton = null;

        private AnimatorStateInfo info;
        private int transactionId;
        private PopupType _type;

        /// MonoBehaviour /////////////////////////////////////////////////////

        public void Update()
        {
            info = animator.GetCurrentAnimatorStateInfo(0);
            // A normalizedTime of 1 or more means the Hide clip has reached its end at least once.
            if (info.IsName("Hide") && 1.0f <= info.normalizedTime)
            {
                receiver.SetActive(false);
                SetActive(false);
            }
        }

        /// SupplyRecoveryConfirm public method ///////////////////////////////

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(PopupType type)
        {
            // With no diamonds, no PopupType is shown and no server call is made. Only a message
            // box appears, and its callback does nothing.
            if (UserManager.Diamond > 0)
            {
                _type = type;

                // The receiver is enabled before the request, while the popup itself waits for the
                // response.
                receiver.SetActive(true);

                SceneFront.TryShowLoading(true, true);

                ApiCall.ConfirmMpRecovery((response) =>
                {
                    // Stored for Execute, which sends it back to the server to perform the
                    // recovery.
                    transactionId = response.transaction_id;

                    SceneFront.TryShowLoading(false, true);

                    SetActive(true);

                    Setup(type);
                });
            }
            else
            {
                SceneFront.TryShowConfirm("ダイヤが不足しています", () =>
                {
                });
            }
        }

        public void Submit()
        {
            // Once closing has begun, further Submit calls return. This stops a repeat tap from
            // sending a second recovery or shop event.
            if (animator.GetBool("IsClose"))
                return;

            animator.SetBool("IsClose", true);

            // Root and Standard both perform the recovery. NotEnough only sends the shop event and
            // makes no server call.
            switch(_type)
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
            animator.SetBool("IsClose", true);
        }


        private void Execute()
        {
            SceneFront.TryShowLoading(true, true);

            // The result overwrites the user's MP and diamond totals. The popup's gauge and labels
            // are not refreshed here.
            ApiCall.ExecuteMpRecovery(transactionId, (Model.MpRecoveryResult result) =>
            {
                UserManager.mp      = result.mp;
                UserManager.diamond = result.diamond_amount;

                SceneFront.TryShowLoading(false, true);
            });
        }

        /// <summary>
        /// Only the message, the warning and the button sprite depend on type. The icon, gauge and
        /// totals are filled the same way for every type.
        /// </summary>
        private void Setup(PopupType type)
        {
            switch (type)
            {
                case PopupType.Root:
                    message.text = "<color=#783E00>ダイヤモンドを</color><color=#FF0000>1</color><color=#783E00>個使用して\nMPを回復しますか？</color>";
                    submitButton.sprite = yesButton;
                    warning.gameObject.SetActive(false);
                    break;

                case PopupType.Standard:
                    message.text = "<color=#783E00>MPが不足しています\nダイヤモンドを</color><color=#FF0000>1</color><color=#783E00>個使用して\nMPを回復しますか？</color>";
                    submitButton.sprite = yesButton;
                    warning.gameObject.SetActive(false);
                    break;

                case PopupType.NotEnough:
                    message.text = "<color=#783E00>MPが不足しています\nダイヤモンドを</color><color=#FF0000>1</color><color=#783E00>個使用して\nMPを回復しますか？</color>";
                    warning.text = "※ダイヤモンドが不足しています※";
                    submitButton.sprite = shopButton;
                    warning.gameObject.SetActive(true);
                    break;
            }
            message.SetNativeSize();
            submitButton.SetNativeSize();

            itemIcon.sprite = AssetLoad.ItemIcon.GetIcon("item_2003");
            itemIcon.SetNativeSize();

            // fillAmount works on a 0 to 1 scale, so MpRate is expected in that range.
            gauge.fillAmount = UserManager.MpRate;

            diamond.text = UserManager.Diamond.ToString();
            mpValue.text = UserManager.MpString;
        }


        public enum PopupType
        {
            Root,
            Standard,
            NotEnough
        }
    }
}
