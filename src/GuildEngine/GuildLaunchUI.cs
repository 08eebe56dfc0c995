/*
 * Drives the guild-founding form, where the player types a name and picks a plan type and a join
 * rule through the shared select parts. The create button then sends these to the server. Plan and
 * join choices are held only as label text, and GuildCreateButton maps them back to numeric keys
 * through the lists on LaunchTypeSelectUI. Because of this, the label strings set here must match
 * those lists exactly. UpdateInputValue gates the create button on the input label, and it runs
 * when the name changes and when the form is shown or hidden. SetupDefault resets the form to an
 * empty name and the default choices.
 */
namespace GuildEngine
{
    using Global.UI;
    using Nordatro;
    using Menu;
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuildLaunchUI : MonoBehaviour
    {
        /// <summary>
        /// Placeholder put in the preview text whenever the input label is empty.
        /// </summary>
        private string defaultString = "ギルド名入力(12文字以内)";
        [SerializeField]
        private ButtonEvent createButton;
        [SerializeField]
        private GameObject receiver;
        [SerializeField]
        private GameObject rootObject;
        [SerializeField]
        private UnityEngine.UI.Text typeLabel;
        [SerializeField]
        private UnityEngine.UI.Text joinSystemLabel;
        [SerializeField]
        private UIInput inputName;
        [SerializeField]
        private UnityEngine.UI.Text viewNameText;
        [SerializeField]
        private UILabel inputLabel;
        
        public void GuildCreateButton()
        {
            // First throws InvalidOperationException when no entry carries this exact label.
            // typeLabel and joinSystemLabel must therefore always hold a value present in the
            // matching list.
            int key = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.typeList.First<KeyValuePair<int, string>>(x => x.Value == this.typeLabel.text).Key;
            int num2 = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.joinSystemList.First<KeyValuePair<int, string>>(x => x.Value == this.joinSystemLabel.text).Key;
            // Every new guild starts with this fixed description, which the master can later
            // change through GuildMasterCommandUI.
            string description = "よろしくお願いします！";
            Nordatro.SceneFront.TryShowLoading(true, true);
            ApiCall.CreateGuild(this.inputName.value, description, key, num2, delegate (GuildCreateResult result) {
                // An empty error_message means success. The new guild is stored in UserManager and
                // GameData only after the player closes the confirm dialog, and then the scene
                // reloads. On failure the scene reloads and nothing is stored.
                if (string.IsNullOrEmpty(result.error_message))
                {
                    Nordatro.SceneFront.TryShowConfirm(result.guild.name + "\nを結成しました。", delegate {
                        UserManager.Guild = result.guild;
                        GameData.GuildID = result.guild.id;
                        Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.Load);
                    });
                }
                else
                {
                    Nordatro.SceneFront.TryShowConfirm(result.error_message, delegate {
                        Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.Load);
                    });
                }
            });
        }
        
        /// <summary>
        /// Copies the typed name into the preview, then re-checks whether the create button is
        /// allowed.
        /// </summary>
        public void OnChangeNameField()
        {
            this.viewNameText.text = this.inputName.value;
            this.UpdateInputValue();
        }
        
        /// <summary>
        /// type chooses both the select parts' mode and, through EnumCommon.Parse, the list that
        /// LaunchTypeSelectUI builds. Any string other than the two cases skips the mode setup but
        /// still enables the parts and reaches Parse.
        /// </summary>
        public void OnGuildTypeSelectButton(string type)
        {
            switch (type)
            {
                case "PlanType":
                    Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.Setup(SelectParts.Type.PlanType);
                    break;

                case "JoinType":
                    Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.Setup(SelectParts.Type.JoinType);
                    break;
            }
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectPartsEnable(true);
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.ReceiverActive(true);
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.Type = EnumCommon.Parse<GuildLaunchTypeSelectUI.SelectType>(type);
        }

        public void ReceiverEnable(bool value)
        {
            this.receiver.SetActive(value);
        }

        public void RootObjectEnable(bool value)
        {
            // Re-checks the button before the root is shown or hidden, so its state matches the
            // current label.
            this.UpdateInputValue();
            this.rootObject.SetActive(value);
        }

        public void SetJoinSystemLabel(string str)
        {
            this.joinSystemLabel.text = str;
        }

        public void SetTypeLabel(string str)
        {
            this.typeLabel.text = str;
        }

        public void SetupDefault()
        {
            this.inputName.value = string.Empty;
            this.inputLabel.text = string.Empty;
            this.viewNameText.text = this.defaultString;
            // These defaults must exist as values in typeList and joinSystemList, or
            // GuildCreateButton cannot find their keys.
            this.typeLabel.text = "まったり";
            this.joinSystemLabel.text = "自動承認";
        }

        private void UpdateInputValue()
        {
            Image component = this.createButton.GetComponent<Image>();
            // The gate reads inputLabel rather than inputName.value. A non-empty label turns the
            // button white and passes false to SetTaboo. An empty label restores the placeholder,
            // turns the button grey and passes true.
            if (this.inputLabel.text.Length > 0)
            {
                component.color = Color.white;
                this.createButton.SetTaboo(false);
            }
            else
            {
                this.viewNameText.text = this.defaultString;
                component.color = Color.gray;
                this.createButton.SetTaboo(true);
            }
        }
    }
}
