/*
 * Fills one detail panel from a UserInviteSerial and lets the player copy its invite code or post
 * it to the chat. Setup must run first: it stores the serial that SendChat reads, writes the code
 * and title labels, and maps each of the first three rewards to a slot through SetupReward and
 * SettingReward. Item rewards get a sprite icon at once, while Weapon and Job rewards start a
 * coroutine that waits for an asset bundle before swapping the slot from its sprite to a texture.
 * An empty code disables and greys both buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Nordatro;
using Menu;
using Model;
using Global;
using Global.UI;

namespace ViralCampaignEngine
{
    public class CampaignDetail : MonoBehaviour
    {
        [SerializeField]
        UILabel code;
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
        UI2DSprite filter1;
        [SerializeField]
        UI2DSprite filter2;
        [SerializeField]
        UI2DSprite filter3;
        [SerializeField]
        UI2DSprite empty1;
        [SerializeField]
        UI2DSprite empty2;
        [SerializeField]
        UI2DSprite empty3;
        [SerializeField]
        UILabel user1;
        [SerializeField]
        UILabel user2;
        [SerializeField]
        UILabel user3;
        [SerializeField]
        UILabel titleLabel;
        [SerializeField]
        ButtonEvent copyButton;
        [SerializeField]
        ButtonEvent logButton;

        /// <summary>
        /// Set by Setup and read by SendChat for the serial id, so it stays null until Setup has
        /// run.
        /// </summary>
        UserInviteSerial _userInviteSerial;

        public void SendChat()
        {
            // Does nothing when no chat manager exists. The template from ViralCampaignMaker is
            // formatted with the title label as argument 0 and the code label as argument 1, and
            // the chat type is switched to Spell before the confirm dialog opens for the serial's
            // id.
            if (SingletonMonoBehaviour<LogChatEngine.ChatManager>.HasInstance)
            {
                string template = SingletonMonoBehaviour<ViralCampaignMaker>.Instance.GetTemplate();
                LogChatEngine.ChatManager.SetType(LogChatEngine.ChatType.Spell);
                LogChatEngine.ChatManager.Front.SpellConfirm.Show(_userInviteSerial.id, string.Format(template, titleLabel.text, code.text));
            }
        }
        public void ClipboardCopy()
        {
            // Copies the text currently shown in the code label, then shows a confirmation that
            // repeats it; the confirm callback does nothing.
            Nordatro.ClipBoard.Copy(code.text);
            Nordatro.SceneFront.TryShowConfirm(code.text + "\nをクリップボードにコピーしました", () => { });
        }

        public void Setup(UserInviteSerial serial)
        {
            _userInviteSerial = serial;

            // Pairs each reward with its index. Rewards past index 2 reach SetupReward but fill no
            // slot, and an empty reward list leaves the labels and buttons untouched because they
            // are only set inside this loop.
            foreach (var value in serial.invite_serial.issuer_invite_serial_rewards.Select((v, i) => new { v, i }))
            {
                int textureId = 0;

                // An empty code shows a row of question marks instead, and the same check disables
                // and greys both buttons below.
                code.text = serial.code == string.Empty ? "????????????" : serial.code;

                logButton.SetTaboo(serial.code == string.Empty);
                logButton.GetComponent<UI2DSprite>().color = serial.code == string.Empty ? Color.gray : Color.white;

                copyButton.SetTaboo(serial.code == string.Empty);
                copyButton.GetComponent<UI2DSprite>().color = serial.code == string.Empty ? Color.gray : Color.white;

                titleLabel.text = serial.invite_serial.name;
                string userName = string.Empty;
                // The early user at the same index as the reward names that slot; with two early
                // users and three rewards, the third slot gets an empty name.
                if (serial.early_used_users.Length > value.i)
                {
                    userName = serial.early_used_users[value.i].name;
                }
                // Weapon and Job use texture_id as the reward id and Item uses item_id; any other
                // type fills no slot. The last argument is true exactly when a user name was
                // found.
                switch (value.v.type)
                {
                    case "Weapon":
                        textureId = value.v.texture_id;
                        CampaignItem.Reward rewardWepone = new CampaignItem.Reward(value.v.type, textureId, userName, userName != string.Empty);
                        SetupReward(value.i, rewardWepone); break;
                    case "Job":
                        textureId = value.v.texture_id;
                        CampaignItem.Reward rewardjob = new CampaignItem.Reward(value.v.type, textureId, userName, userName != string.Empty);
                        SetupReward(value.i, rewardjob); break;
                    case "Item":
                        textureId = value.v.item_id;
                        CampaignItem.Reward rewardItem = new CampaignItem.Reward(value.v.type, textureId, userName, userName != string.Empty);
                        SetupReward(value.i, rewardItem); break;
                }
            }
        }
        private void SetupReward(int sequence, CampaignItem.Reward reward)
        {
            // Index 0, 1 and 2 pick the first, second and third set of slot widgets; any other
            // index is ignored.
            switch (sequence)
            {
                case 0:
                    SettingReward(reward, user1, reward1, rewardTexture1, filter1, empty1);
                    break;
                case 1:
                    SettingReward(reward, user2, reward2, rewardTexture2, filter2, empty2);
                    break;
                case 2:
                    SettingReward(reward, user3, reward3, rewardTexture3, filter3, empty3);
                    break;
            }
        }
        private void SettingReward(CampaignItem.Reward reward, UILabel user, UI2DSprite rewardItem, UITexture rewardItemTexture, UI2DSprite filter, UI2DSprite empty)
        {
            // isEmpty is true when a user name was found: the name label and the filter are then
            // shown and the empty marker hidden, otherwise the label and filter are hidden and the
            // empty marker shown.
            if (reward.isEmpty)
            {
                user.gameObject.SetActive(true);
                user.text = reward.userName;
            }
            else
            {
                user.gameObject.SetActive(false);
            }
            switch (reward.type)
            {
                case "Weapon":
                    StartCoroutine(LoadWeaponTexture(reward.itemId, rewardItemTexture, rewardItem));
                    break;
                case "Job":
                    StartCoroutine(LoadJobTexture(reward.itemId, rewardItemTexture, rewardItem));
                    break;
                case "Item":
                    // Item icons are available synchronously, so the sprite is shown and the
                    // texture widget hidden here instead of in a coroutine.
                    rewardItemTexture.gameObject.SetActive(false);
                    rewardItem.gameObject.SetActive(true);
                    rewardItem.sprite2D = AssetLoad.ItemIcon.GetIcon(reward.itemId);
                    break;
            }
            filter.gameObject.SetActive(reward.isEmpty);
            empty.gameObject.SetActive(!reward.isEmpty);
        }
        /// <summary>
        /// Steps the bundle loader's enumerator itself, waiting one frame per step and ignoring
        /// what it yields, then hides the sprite, shows the texture widget and assigns the bundle's
        /// stand_s texture. Until then the slot keeps whichever widget was active before.
        /// </summary>
        private IEnumerator LoadWeaponTexture(int textureId, UITexture itemTexture, UI2DSprite itemSprite)
        {
            AssetLoad.WeaponParts assetBundle = new AssetLoad.WeaponParts(textureId);
            var load = assetBundle.LoadBundle();
            while (load.MoveNext())
            {
                yield return null;
            }
            itemSprite.gameObject.SetActive(false);
            itemTexture.gameObject.SetActive(true);
            itemTexture.mainTexture = assetBundle.LoadTexture("stand_s");
        }
        /// <summary>
        /// Works like LoadWeaponTexture but reads the partner bundle's thumbnail texture.
        /// </summary>
        private IEnumerator LoadJobTexture(int textureId, UITexture itemTexture, UI2DSprite itemSprite)
        {
            AssetLoad.PartnerParts assetBundle = new AssetLoad.PartnerParts(textureId);
            var load = assetBundle.LoadBundle();
            while (load.MoveNext())
            {
                yield return null;
            }
            itemSprite.gameObject.SetActive(false);
            itemTexture.gameObject.SetActive(true);
            itemTexture.mainTexture = assetBundle.LoadTexture("thumbnail");
        }

    }
}
