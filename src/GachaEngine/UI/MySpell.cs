/*
 * Fills one reusable row of the spell history from the serial at the given index in
 * GachaScene.UISpell.SpellList.Serials. A row whose serial has a user_invite_serial shows the used
 * layout, with the user's name, the used icon and a date and time. Any other row shows the unused
 * layout with its reward. That reward's weapon and job sprites must already be cached by
 * SpellList.Setup.
 */
using UnityEngine;
using UnityEngine.UI;
using AssetLoad;
using Model;

namespace GachaEngine.UI
{
    public class MySpell : MonoBehaviour, Nordatro.IReuseItem
    {
        const string characterTextColor = "#ff6000";
        const string normalTextColor = "#683211";

        [SerializeField]
        Image icon;
        [SerializeField]
        Text title;
        [SerializeField]
        Text usedDescription;
        [SerializeField]
        Text date;
        [SerializeField]
        Text time;
        [SerializeField]
        Image rewardIcon;
        [SerializeField]
        Text itemName;
        [SerializeField]
        Image mask;

        [SerializeField]
        GameObject usedObject;
        [SerializeField]
        GameObject unusedObject;

        [Space(5)]
        [SerializeField]
        Sprite usedIcon;
        [SerializeField]
        Sprite unusedIcon;

        /// <summary>
        /// The Unix epoch in UTC; created_time is added to it as a number of seconds.
        /// </summary>
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

        public void UpdateItem(int count)
        {
            // count is an index into Serials, so it must stay below the serial count that
            // SpellList passes to the reuse scroll.
            var serial = GachaScene.UISpell.SpellList.Serials[count];
            title.text = serial.invite_serial.name;

            bool used = (serial.user_invite_serial != null);
            usedObject.SetActive(used);
            unusedObject.SetActive(!used);

            if (used)
            {
                usedDescription.text = "<color=" + characterTextColor + ">" + serial.user_invite_serial.user.name + "</color>" + 
                    "<color=" + normalTextColor + ">さんの呪文を唱えました</color>";
                icon.sprite = usedIcon;
                icon.SetNativeSize();

                // Adds created_time seconds to the epoch and then nine hours. For created_time
                // 86400 this gives January 2 at 09:00, shown as 1/2 and that time in the current
                // culture's short time format.
                var created_time = epoch.AddSeconds(serial.created_time).AddHours(9);
                date.text = created_time.Month + "/" + created_time.Day;
                time.text = created_time.ToShortTimeString();

                mask.gameObject.SetActive(true);
            }
            else
            {
                icon.sprite = unusedIcon;
                icon.SetNativeSize();

                mask.gameObject.SetActive(false);

                // Detail.
                InviteSerialReward detail = serial.invite_serial.user_invite_serial_reward;
                // Only the types Item, Weapon and Job are handled; any other type leaves
                // rewardIcon and itemName as they were.
                if ("Item" == detail.type)
                {
                    rewardIcon.sprite = ItemIcon.GetIcon(detail.item_id);
                    string suffix = Nordatro.MasterData.GetItem(detail.item_id).name;
                    itemName.text = suffix + "×" + detail.quantity;
                }
                else if ("Weapon" == detail.type)
                {
                    // This is null when SpellList.Setup did not preload this texture_id.
                    rewardIcon.sprite = GachaScene.UISpell.SpellList.GetWeaponTexture(detail.texture_id);
                    itemName.text = detail.item_name;
                }
                else if ("Job" == detail.type)
                {
                    rewardIcon.sprite = GachaScene.UISpell.SpellList.GetJobTexture(detail.texture_id);
                    itemName.text = detail.item_name;
                }
            }
        }

    }
}
