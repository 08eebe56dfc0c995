/*
 * Detail panel for one serial. It fills in the name, frame texture and code, plus a row per reward
 * showing the earliest users, and enables the copy and log buttons only when a code exists. Close
 * starts the Hide animation through "IsClose", and Update deactivates the object when Hide
 * finishes. The log button hands a filled-in random template to the chat's spell confirm; the copy
 * button copies the code and shows a message.
 */
using UnityEngine;
using UnityEngine.UI;
using Global.UI;
using Model;
using Nordatro;

namespace InviteSerial.UI
{
    public class UIConfirm : MonoBehaviour
    {
        [SerializeField]
        private Animator animator = null;
        [SerializeField]
        private RawImage flameImage = null;
        [SerializeField]
        private Text serialName = null;
        [SerializeField]
        private Text serialCode = null;
        [SerializeField]
        private ButtonEvent copyButton = null;
        [SerializeField]
        private ButtonEvent logButton = null;
        [SerializeField]
        private Text[] rewardUsers = null;
        [SerializeField]
        private Image[] rewardIcons = null;
        [SerializeField]
        private GameObject[] rewardEmpties = null;
        [SerializeField]
        private GameObject[] rewardUses = null;

        private AnimatorStateInfo info;
        private int serialId = 0;


        private void Update()
        {
            // Runs every frame while active; deactivating the object stops Update, so polling ends
            // once Hide's normalized time reaches 1.
            info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.IsName("Hide") && 1f <= info.normalizedTime)
                SetActive(false);
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void Show(UserInviteSerial userSerial)
        {
            SetActive(true);

            var asset = InviteSerialManager.Asset;

            // This is the user serial's own id, which OnLogButton later passes to the chat's spell
            // confirm.
            serialId = userSerial.id;
            serialName.text = userSerial.invite_serial.name;
            flameImage.texture = asset.FindParts("bg_invite_detail");

            bool isIssuer = string.IsNullOrEmpty(userSerial.code);
            // An empty code is displayed as a fixed row of question marks.
            serialCode.text = !isIssuer ? userSerial.code : "????????????";

            // Without a code both buttons are blocked through SetTaboo and drawn gray.
            copyButton.SetTaboo(isIssuer);
            copyButton.SetColor(!isIssuer ? Color.white : Color.gray);

            logButton.SetTaboo(isIssuer);
            logButton.SetColor(!isIssuer ? Color.white : Color.gray);

            InviteSerialReward[] rwds = userSerial.invite_serial.issuer_invite_serial_rewards;
            User[] usrs = userSerial.early_used_users;

            // rewardUsers sets the slot count, and the other slot arrays use the same index. For
            // example, with 3 rewards and 1 early user: slot 0 shows the user's name, slots 1 and
            // 2 show the empty marker, and any further slot is fully hidden.
            for (int i = 0; i < rewardUsers.Length; i++)
            {
                if (i < rwds.Length)
                {
                    if (i < usrs.Length)
                    {
                        rewardUses[i].SetActive(true);
                        rewardEmpties[i].SetActive(false);
                        rewardUsers[i].gameObject.SetActive(true);
                        rewardUsers[i].text = usrs[i].name;
                    }
                    else
                    {
                        rewardUses[i].SetActive(false);
                        rewardEmpties[i].SetActive(true);
                        rewardUsers[i].gameObject.SetActive(false);
                    }

                    rewardIcons[i].gameObject.SetActive(true);
                    rewardIcons[i].sprite = asset.GetReward(rwds[i]);
                }
                else
                {
                    rewardUses[i].SetActive(false);
                    rewardEmpties[i].SetActive(false);
                    rewardUsers[i].gameObject.SetActive(false);
                    rewardIcons[i].gameObject.SetActive(false);
                }
            }
        }

        public void Close()
        {
            animator.SetBool("IsClose", true);
        }

        public void OnLogButton()
        {
            // Does nothing when no chat manager instance exists.
            if (SingletonMonoBehaviour<LogChatEngine.ChatManager>.HasInstance)
            {
                string template = InviteSerialManager.Data.GetRandomTemplate();
                // {0} receives the displayed name and {1} the displayed code.
                template = string.Format(template, serialName.text, serialCode.text);
                LogChatEngine.ChatManager.SetType(LogChatEngine.ChatType.Spell);
                LogChatEngine.ChatManager.Front.SpellConfirm.Show(serialId, template);
            }
        }

        public void OnCopyButton()
        {
            // {0} receives the same code text that is copied to the clipboard.
            string message = "クリップボードにコピーしました\n\n[{0}]";
            message = string.Format(message, serialCode.text);

            ClipBoard.Copy(serialCode.text);
            SceneFront.TryShowConfirm(message);
        }
    }
}
