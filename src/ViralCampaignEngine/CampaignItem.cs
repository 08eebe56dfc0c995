/*
 * Draws one campaign row from a UserInviteSerial and opens the shared CampaignDetail panel when
 * clicked. Setup stores the serial, sets the title and the publishing badge, fills up to three
 * reward slots and marks claimed ones through RewardFilter from used_count. Item rewards take a
 * sprite icon at once; other types switch the slot to its texture widget and load the texture in a
 * LoadTexture coroutine. The nested Reward class is the value CampaignDetail passes between its
 * own setup steps.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Nordatro;
using Model;
using Menu;
using System.Linq;
using Global;

namespace ViralCampaignEngine
{
    public class CampaignItem : MonoBehaviour
    {
        [SerializeField]
        UITable iconParentTable;
        [SerializeField]
        UI2DSprite publishing;
        [SerializeField]
        UI2DSprite archievement;
        [SerializeField]
        UI2DSprite cooperate;
        [SerializeField]
        UILabel title;
        [SerializeField]
        UI2DSprite rewardFilter1;
        [SerializeField]
        UI2DSprite rewardFilter2;
        [SerializeField]
        UI2DSprite rewardFilter3;
        [SerializeField]
        UI2DSprite reward1;
        [SerializeField]
        UI2DSprite reward2;
        [SerializeField]
        UI2DSprite reward3;
        [SerializeField]
        UITexture rewardTexture1;
        [SerializeField]
        UITexture rewardTexture2;
        [SerializeField]
        UITexture rewardTexture3;
        [SerializeField]
        UI2DSprite newIcon;
        [SerializeField]
        TweenPosition detailWindowTween;
        [SerializeField]
        CampaignDetail detail;

        /// <summary>
        /// Stored by Setup and handed to the detail panel on click.
        /// </summary>
        UserInviteSerial serial;

        bool RandomBool
        {
            // The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1
            // and is true about half the time.
            get { return UnityEngine.Random.Range(0, 2) == 0; }
        }

        private void OnClick()
        {
            // Enables the detail view and sends the CampaignDetail scene event before filling the
            // panel with this row's serial, so Setup must have run first.
            SingletonMonoBehaviour<ViralCampaignMaker>.Instance.CampaignMaker.DetailEnable(true);
            SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.CampaignDetail);
            SetupDetail(serial);
        }

        public void Setup(UserInviteSerial serial)
        {
            this.serial = serial;
            title.text = serial.invite_serial.name;

            // The badge shows only when the serial has a code; MakePixelPerfect resizes it to its
            // sprite's size.
            publishing.gameObject.SetActive(serial.code != string.Empty);
            publishing.MakePixelPerfect();

            newIcon.gameObject.SetActive(false);

            // The index 0 to 2 picks the slot; rewards after the third are ignored by the slot
            // switches.
            foreach (var value in serial.invite_serial.issuer_invite_serial_rewards.Select((v, i) => new { v, i }))
            {
                switch (value.v.type)
                {
                    case "Item":
                        SetRewardItem(value.i, value.v.item_id);
                        break;
                    default:
                        SetRewardTexture(value.v.type, value.i, value.v.texture_id);
                        break;
                }
            }
            // used_count decides how many leading slots are marked as claimed.
            RewardFilter(serial.used_count);
        }
        public IEnumerator TableReposition()
        {
            // Waits for the end of the frame so the table lays out its children as they stand
            // after this frame's changes; the caller has to start it as a coroutine.
            yield return new WaitForEndOfFrame();
            iconParentTable.GetComponent<UITable>().Reposition();
        }

        private void SetupDetail(UserInviteSerial serial)
        {
            detail.Setup(serial);
        }

        /// <summary>
        /// 報酬テクスチャ読込
        /// </summary>
        /// <param name="type">種類</param>
        /// <param name="rewardNum">報酬数</param>
        /// <param name="itemId">アイテムID</param>
        private void SetRewardTexture(string type, int rewardNum, int itemId)
        {
            // The texture widget is shown before loading, so the slot stays blank until the
            // coroutine assigns a texture, and a type that LoadTexture does not handle leaves it
            // blank.
            switch (rewardNum)
            {
                case 0:
                    reward1.gameObject.SetActive(false);
                    rewardTexture1.gameObject.SetActive(true);
                    StartCoroutine(LoadTexture(type, itemId, rewardTexture1));
                    break;
                case 1:
                    reward2.gameObject.SetActive(false);
                    rewardTexture2.gameObject.SetActive(true);
                    StartCoroutine(LoadTexture(type, itemId, rewardTexture2));
                    break;
                case 2:
                    reward3.gameObject.SetActive(false);
                    rewardTexture3.gameObject.SetActive(true);
                    StartCoroutine(LoadTexture(type, itemId, rewardTexture3));
                    break;
            }
        }
        private void SetRewardItem(int rewardNum, int itemId)
        {
            // Item icons are set at once, so unlike SetRewardTexture no coroutine is needed.
            switch (rewardNum)
            {
                case 0:
                    rewardTexture1.gameObject.SetActive(false);
                    reward1.gameObject.SetActive(true);
                    reward1.sprite2D = AssetLoad.ItemIcon.GetIcon(itemId);
                    break;
                case 1:
                    rewardTexture2.gameObject.SetActive(false);
                    reward2.gameObject.SetActive(true);
                    reward2.sprite2D = AssetLoad.ItemIcon.GetIcon(itemId);
                    break;
                case 2:
                    rewardTexture3.gameObject.SetActive(false);
                    reward3.gameObject.SetActive(true);
                    reward3.sprite2D = AssetLoad.ItemIcon.GetIcon(itemId);
                    break;
            }
        }

        /// <summary>
        /// 報酬受け取り済み確認
        /// </summary>
        /// <param name="rewardCount">報酬受け取り数</param>
        public void RewardFilter(int rewardCount)
        {
            // active never changes, so !active is just false. The count turns on that many filters
            // from the left: 2 shows filters 1 and 2 and hides 3. Counts below 0 or above 3 leave
            // all three filters as they were.
            bool active = true;
            switch (rewardCount)
            {
                case 0:
                    rewardFilter1.gameObject.SetActive(!active);
                    rewardFilter2.gameObject.SetActive(!active);
                    rewardFilter3.gameObject.SetActive(!active);
                    break;
                case 1:
                    rewardFilter1.gameObject.SetActive(active);
                    rewardFilter2.gameObject.SetActive(!active);
                    rewardFilter3.gameObject.SetActive(!active);
                    break;
                case 2:
                    rewardFilter1.gameObject.SetActive(active);
                    rewardFilter2.gameObject.SetActive(active);
                    rewardFilter3.gameObject.SetActive(!active);
                    break;
                case 3:
                    rewardFilter1.gameObject.SetActive(active);
                    rewardFilter2.gameObject.SetActive(active);
                    rewardFilter3.gameObject.SetActive(active);
                    break;
            }
        }

        private IEnumerator LoadTexture(string type, int textureId, UITexture itemTexture)
        {
            // Only Weapon and Job load anything; the bundle's enumerator is stepped one frame per
            // step before the stand_s or thumbnail texture is read from it.
            switch (type)
            {
                case "Weapon":
                    AssetLoad.WeaponParts weaponAsset = new AssetLoad.WeaponParts(textureId);
                    var weaponLoad = weaponAsset.LoadBundle();
                    while (weaponLoad.MoveNext())
                    {
                        yield return null;
                    }
                    itemTexture.mainTexture = weaponAsset.LoadTexture("stand_s");
                    break;
                case "Job":
                    AssetLoad.PartnerParts jobAsset = new AssetLoad.PartnerParts(textureId);
                    var jobLoad = jobAsset.LoadBundle();
                    while (jobLoad.MoveNext())
                    {
                        yield return null;
                    }
                    itemTexture.mainTexture = jobAsset.LoadTexture("thumbnail");
                    break;
            }
        }

        enum RewardType
        {
            icon_diamond,
            icon_ruby,
            item_2001_border
        }
        /// <summary>
        /// Slot data built by CampaignDetail.Setup. itemId holds texture_id for Weapon and Job and
        /// item_id for Item, and isEmpty is true when a user name was found, which SettingReward
        /// uses to show the name and the filter.
        /// </summary>
        public class Reward
        {
            public string type;
            public int itemId;
            public string userName;
            public bool isEmpty;
            /// <summary>
            /// The rewardName argument is stored as itemId.
            /// </summary>
            public Reward(string type, int rewardName, string userName, bool isEmpty)
            {
                this.type = type;
                this.itemId = rewardName;
                this.userName = userName;
                this.isEmpty = isEmpty;
            }
        }
    }
}
