/*
 * Shows the guild info panel along with the master-only commands: rename, change description, plan
 * type and join rule. It also opens the shop and defense weapon screens and handles leaving or
 * disbanding. Setup reads the cached UserManager.Guild and the player's membership from
 * GuildSceneManager.MyGuild, fills the labels, shows edit controls only to the master and resets
 * the scroll panel. Name and description edits reuse the scene's GuildInput panel. Each button
 * configures that panel and registers a callback that calls the server, stores the returned guild
 * and runs Setup again. Before leaving, the code checks role and member count to choose between
 * disbanding, refusing and an ordinary leave.
 */
namespace GuildEngine
{
    using Global.UI;
    using Nordatro;
    using Menu;
    using Model;
    using System;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.UI;

    public class GuildMasterCommandUI : MonoBehaviour
    {
        [SerializeField]
        private GameObject rootObject;
        [SerializeField]
        private UnityEngine.UI.Text guildName;
        [SerializeField]
        private UnityEngine.UI.Text joinType;
        [SerializeField]
        private UnityEngine.UI.Text planType;
        [SerializeField]
        private UnityEngine.UI.Text description;
        [SerializeField, Space(5f)]
        private GameObject nameEditObject;
        [SerializeField]
        private GameObject planEditObject;
        [SerializeField]
        private GameObject joinTypeEditObject;
        [SerializeField]
        private GameObject descriptionObject;
        [SerializeField]
        private UIScrollView scrollView;
        [SerializeField]
        private GuildScrollView guildScrollView;
        /// <summary>
        /// These match the limits passed to GuildInput and shown in the annotations for name and
        /// description edits.
        /// </summary>
        private const int GUILD_NAME_LIMIT = 12;
        private const int GUILD_DESCRIPTION_LIMIT = 100;

        /// <summary>
        /// Moves the scroll view back to its origin and zeroes the panel's clip offset, so the view
        /// starts from its first position whenever Setup runs.
        /// </summary>
        private void PanelReset()
        {
            RectTransform component = this.scrollView.GetComponent<RectTransform>();
            component.localPosition = Vector3.zero;
            component.anchoredPosition = Vector2.zero;
            this.scrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        }

        public void OnChangeDefenseWeaponButton()
        {
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.DefenseWeapon);
        }
        
        public void OnChangeDescriptionButton()
        {
            // Captures the guild when the button is pressed, and the request uses this object's id
            // and current description.
            Guild guild = UserManager.Guild;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.TryAction(delegate (GuildSceneManager manager) {
                manager.GuildInput.RootActive(true);
                manager.GuildInput.SetInputLimit(100);
                manager.GuildInput.ReplaceEnable = true;
                manager.GuildInput.SetInputLabel(guild.description);
                manager.GuildInput.SetTitle("ギルド説明文を入力してください");
                manager.GuildInput.SetAnnotation("（最大100文字）");
                // Runs when the player confirms the input. In this code the input panel closes
                // only inside the server callback, after the result arrives.
                manager.GuildInput.SetCallback(delegate {
                    ApiCall.UpdateGuildDescription(guild.id, manager.GuildInput.InputValue, delegate (GuildUpdateResult result) {
                        Nordatro.SceneFront.TryShowConfirm("ギルド説明文を [" + result.guild.description + "] に変更しました", null);
                        manager.GuildInput.RootActive(false);
                        // The returned guild is stored before Setup runs, because Setup reads
                        // UserManager.Guild to refill the labels.
                        UserManager.Guild = result.guild;
                        this.Setup();
                    });
                });
            });
        }
        
        public void OnChangeGuildNameButton()
        {
            Guild guild = UserManager.Guild;
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.TryAction(delegate (GuildSceneManager manager) {
                manager.GuildInput.RootActive(true);
                manager.GuildInput.SetInputLimit(12);
                manager.GuildInput.ReplaceEnable = true;
                manager.GuildInput.SetInputLabel(guild.name);
                manager.GuildInput.SetTitle("ギルド名を入力してください");
                manager.GuildInput.SetAnnotation("（最大12文字）");
                manager.GuildInput.SetCallback(delegate {
                    ApiCall.UpdateGuildName(guild.id, manager.GuildInput.InputValue, delegate (GuildUpdateResult result) {
                        Nordatro.SceneFront.TryShowConfirm("ギルド名を [" + result.guild.name + "] に変更しました", null);
                        manager.GuildInput.RootActive(false);
                        UserManager.Guild = result.guild;
                        // Renaming also updates the title on TopUI, which a description change
                        // leaves as it is.
                        manager.TopUI.SetGuildTitle(result.guild.name);
                        this.Setup();
                    });
                });
            });
        }
        
        /// <summary>
        /// Here type is "Plan" or "Join", unlike the "PlanType" and "JoinType" strings
        /// GuildLaunchUI uses. Any other string only enables the select parts.
        /// </summary>
        public void OnChangeGuildTypeButton(string type)
        {
            switch (type)
            {
                case "Plan":
                    Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.Setup(SelectParts.Type.PlanType);
                    break;

                case "Join":
                    Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectParts.Setup(SelectParts.Type.JoinType);
                    break;
            }
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.SelectPartsEnable(true);
            // Setup runs immediately and redraws from the current UserManager.Guild, not from a
            // choice made later in the select parts.
            this.Setup();
        }
        
        public void OnChangeMasterButton()
        {
        }
        
        public void OnChangeRoleButton()
        {
        }
        
        public void OnGuildShopButton()
        {
            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.Shop);
        }
        
        public void OnLeaveGuildButton()
        {
            string message = string.Empty;
            // Counts the members of the guild loaded into MyGuild. When the master is alone (count
            // 1), leaving disbands the guild.
            int count = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_detail.guild_users.Count<GuildUser>();
            if (Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user.IsMaster() && (count == 1))
            {
                message = "ギルドメンバーがいなくなるため、\nギルドを解散します。\n\nギルドを解散すると、\nギルドエンブレムや役職、ログなど\n全ての記録が抹消されます。\nエンブレムに投資した魔石も\n戻りません。\n\n本当に解散しますか？";
                Nordatro.SceneFront.TryShowSelect(message, delegate (bool flag) {
                    if (flag)
                    {
                        ApiCall.LeaveGuild(UserManager.Guild.id, delegate (GuildResult result) {
                            // An error message is shown and the player stays in the guild.
                            if (!string.IsNullOrEmpty(result.error_message))
                            {
                                Nordatro.SceneFront.TryShowConfirm(result.error_message, null);
                                return;
                            }
                            // On success both guild caches are cleared, so the player has no
                            // guild, and the scene returns to the top screen.
                            UserManager.Guild = null;
                            GameData.GuildID = 0;
                            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.RootEnable(true);
                            Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.Top);
                        });
                    }
                });
                return;
            }
            // A master with other members, for example a count of 3, is refused and no request is
            // sent.
            if (Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user.IsMaster())
            {
                message = "ギルドマスターは脱退できません。\n脱退する場合、役職を別のメンバーに移してください。";
                Nordatro.SceneFront.TryShowConfirm(message, null);
                return;
            }
            // Ordinary members confirm and then go through the same leave request and reset as the
            // disband path.
            message = "ギルドを脱退すると、\nギルド役職は解除され、\nエンブレムに投資した魔石は\n戻りません。\n\n本当に脱退しますか？";
            Nordatro.SceneFront.TryShowSelect(message, delegate (bool flag) {
                if (flag)
                {
                    ApiCall.LeaveGuild(UserManager.Guild.id, delegate (GuildResult result) {
                        if (!string.IsNullOrEmpty(result.error_message))
                        {
                            Nordatro.SceneFront.TryShowConfirm(result.error_message, null);
                            return;
                        }
                        UserManager.Guild = null;
                        GameData.GuildID = 0;
                        Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.RootEnable(true);
                        Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.Top);
                    });
                }
            });
        }
        
        public void RootActive(bool value)
        {
            this.rootObject.SetActive(value);
        }
        
        public void Setup()
        {
            Guild guild = UserManager.Guild;
            this.guildName.text = guild.name;
            // The indexer throws KeyNotFoundException if typeList lacks guild.plan_type, so
            // typeList must be filled before Setup runs.
            this.planType.text = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.typeList[guild.plan_type];
            // join_type 1 shows the label of joinSystemList key 1. Every other value, 0 included,
            // shows the key 2 label.
            this.joinType.text = (guild.join_type == 1) ? "自動承認" : "手動承認";
            this.description.text = guild.description;
            // Edit controls appear only when the role key is "master", and a null role hides them.
            // This check reads guild_role directly, while leaving uses IsMaster().
            bool flag = (Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user.guild_role != null) ? (Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user.guild_role.key == "master") : false;
            this.nameEditObject.SetActive(flag);
            this.planEditObject.SetActive(flag);
            this.joinTypeEditObject.SetActive(flag);
            this.descriptionObject.SetActive(flag);
            // PanelReset runs after Init, which leaves the rebuilt view at its origin.
            this.guildScrollView.Init();
            this.PanelReset();
        }
    }
}
