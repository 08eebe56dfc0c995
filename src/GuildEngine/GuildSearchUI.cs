/*
 * Holds the guild search form: the typed text, the plan-type and join-type labels, and the search
 * type. Edits are written straight into the scene's GuildSearchListUI as its SearchMessage,
 * PlanType and JoinType. The search buttons set Type and send the SearchList event to the scene
 * manager. GuildSearchListUI.SearchGuild reads Type to choose its path. ResetSearchInput returns
 * both labels to the default text and both ids to 0.
 */
namespace GuildEngine
{
    using Global.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuildSearchUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;
        [SerializeField]
        private Text viewInputText;
        [SerializeField]
        private UIInput inputField;
        [SerializeField]
        private Text typeLabel;
        [SerializeField]
        private Text joinSystemLabel;
        [SerializeField]
        private Animator animator;
        private SearchType type;
        private string defaultLabelMessage = "指定なし";

        public SearchType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }

        public void ResetSearchInput()
        {
            this.viewInputText.text = string.Empty;
            this.inputField.value = string.Empty;
            this.typeLabel.text = this.defaultLabelMessage;
            this.joinSystemLabel.text = this.defaultLabelMessage;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchListUI.PlanType = 0;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchListUI.JoinType = 0;
        }

        public bool IsInvite
        {
            get
            {
                return (this.type == SearchType.Invite);
            }
        }

        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }

        public void AnimationEnable(bool value)
        {
            this.animator.SetBool("IsShow", value);
        }

        /// <summary>
        /// The id is found by matching the label text against the values in
        /// LaunchTypeSelectUI.typeList, and the first matching key wins. First throws if no value
        /// matches. Example: if typeList holds key 2 for the given text, PlanType becomes 2.
        /// </summary>
        public void SetTypeLabel(string str)
        {
            this.typeLabel.text = str;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchListUI.PlanType = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.typeList.First<KeyValuePair<int, string>>(x => x.Value == this.typeLabel.text).Key;
        }

        /// <summary>
        /// This works the same way as SetTypeLabel but uses joinSystemList and writes JoinType.
        /// </summary>
        public void SetJoinSystemLabel(string str)
        {
            this.joinSystemLabel.text = str;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchListUI.JoinType = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.joinSystemList.First<KeyValuePair<int, string>>(x => x.Value == this.joinSystemLabel.text).Key;
        }

        /// <summary>
        /// Only "PlanType" and "JoinType" set up the select parts. The select parts are enabled and
        /// the string is parsed into SelectType for any value, including ones that matched neither
        /// branch.
        /// </summary>
        public void OnGuildTypeSelectButton(string type)
        {
            if (type != null)
            {
                if (!(type == "PlanType"))
                {
                    if (type == "JoinType")
                    {
                        Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.Setup(SelectParts.Type.JoinType);
                    }
                }
                else
                {
                    Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.Setup(SelectParts.Type.PlanType);
                }
            }
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectPartsEnable(true);
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.Type = EnumCommon.Parse<GuildLaunchTypeSelectUI.SelectType>(type);
        }

        /// <summary>
        /// SearchMessage is copied from the input on every change, so it always mirrors the last
        /// edit.
        /// </summary>
        public void OnChangeInputField()
        {
            this.viewInputText.text = this.inputField.value;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchListUI.SearchMessage = this.viewInputText.text;
        }

        /// <summary>
        /// Neither search button sets Invite. That type reaches SearchGuild only through the Type
        /// setter.
        /// </summary>
        public void OnSearchButton()
        {
            this.type = SearchType.Normal;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.SearchList);
        }

        public void OnRecommendSearchButton()
        {
            this.type = SearchType.Recommend;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.SearchList);
        }

        /// <summary>
        /// Normal is the zero value, so a fresh component reports Normal until a button or the
        /// setter changes it.
        /// </summary>
        public enum SearchType
        {
            Normal,
            Invite,
            Recommend
        }
    }
}
