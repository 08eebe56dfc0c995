/*
 * One row of the serial list, filled by the recycling scroll through its index into UserSerials.
 * It shows the title, an icon when the serial has a code, and reward icons with masks over the
 * rewards counted in used_count. A click writes the row's id to the blackboard.
 */
using UnityEngine;
using UnityEngine.UI;
using Model;
using Nordatro;

namespace InviteSerial.UI
{
    public class SerialParts : MonoBehaviour, IReuseItem
    {
        [SerializeField]
        private Text serialTitle = null;
        [SerializeField]
        private Image issueIcon = null;
        [SerializeField]
        private Image[] rewardIcons = null;
        [SerializeField]
        private Image[] rewardMasks = null;

        private int serialId = 0;


        /// <summary>
        /// count is this row's index into UserSerials.
        /// </summary>
        public void UpdateItem(int count)
        {
            Set(InviteSerialManager.Data.UserSerials[count]);
        }

        public void Set(UserInviteSerial userSerial)
        {
            var asset = InviteSerialManager.Asset;

            serialId = userSerial.invite_serial.id;

            serialTitle.text = userSerial.invite_serial.name;
            // True when code is null or empty; the issue icon is shown only when a code exists.
            bool isIssuer = string.IsNullOrEmpty(userSerial.code);
            issueIcon.gameObject.SetActive(!isIssuer);

            var count_rws = rewardIcons.Length;
            var rwds = userSerial.invite_serial.issuer_invite_serial_rewards;
            // Slots past the reward count are hidden. For example, with 4 slots, 2 rewards and
            // used_count 1: slot 0 shows icon and mask, slot 1 shows the icon only, and slots 2
            // and 3 are hidden.
            for (int i = 0; i < count_rws; i++)
            {
                if (i < rwds.Length)
                {
                    rewardIcons[i].gameObject.SetActive(true);
                    rewardIcons[i].sprite = asset.GetReward(rwds[i]);
                    rewardMasks[i].gameObject.SetActive(i < userSerial.used_count);
                }
                else
                {
                    rewardIcons[i].gameObject.SetActive(false);
                    rewardMasks[i].gameObject.SetActive(false);
                }
            }
        }

        public void OnSerial()
        {
            // Stores invite_serial.id, the id that ActionConfirm matches through FindSerial.
            InviteSerialManager.State.InviteSerialId = serialId;
        }
    }
}
