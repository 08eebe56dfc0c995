/*
 * Drives the guild top screen for a player in a guild, a player viewing a guild picked from the
 * search list, and a player with no guild. Setup chooses the path, fills rank, names, counts,
 * emblems and the right frame through SetupGuild, picks a guild character, greys menu buttons by
 * role, then tells GuildScene that loading is done. Most buttons only forward a SceneSendKey to
 * GuildSceneManager. The guild menu slides along X between moveFrom and 0, with a receiver object
 * shown while it is open. Other screens read shared state through the properties.
 */
using Nordatro;
using Model;
using Global.UI;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Linq;

namespace GuildEngine
{
    public class GuildTopUI : MonoBehaviour
    {
        [SerializeField]
        private GuildMemberFrame guildMemberFrame;

        [SerializeField]
        private Animator guildTopAnimator;

        [Space(5)]
        // このUI本体に使用するGameObject
        [SerializeField]
        private GameObject rootObject;

        // ギルド未加入状態のロール
        [SerializeField]
        private GameObject notMemberRoot;

        // ギルド加入状態のロール
        [SerializeField]
        private GameObject memberRoot;

        // ギルドメニューのルート
        [SerializeField]
        private GameObject guildMenuRoot;

        //各種UIのレセプター
        [SerializeField]
        private GameObject receiver;

        [Space(5)]
        // 新規作成ウィンドウ遷移ボタン
        [SerializeField]
        private ButtonEvent guildCreateButton;

        // ギルド戦遷移ボタン
        [SerializeField]
        private ButtonEvent guildBattleButton;

        [Space(5)]
        // ギルドランク
        [SerializeField]
        private RawImage guildRank;

        // ギルドマスターの名前
        [SerializeField]
        private Text masterName;

        // ギルドメンバーの人数
        [SerializeField]
        private Text memberCount;

        [Space(5)]
        // 所属ギルドの名前
        [SerializeField]
        private Text guildName;

        // 自分の名前
        [SerializeField]
        private Text memberName;

        // ロールの称号
        [SerializeField]
        private Text memberTitle;

		// 自分のランクカード画像
		[SerializeField]
		private RawImage cardImage;

        [Space(5)]
        // 名誉点
        [SerializeField]
        private Text fame;

        // ギルド未加入時の画像
        [SerializeField]
        private RawImage nonMemberCardImage;

        // 自分のパートナー画像
        [SerializeField]
        private RawImage mySoulImage;

        // エンブレムの背景
        [SerializeField]
        private RawImage bgEmblemImage;

        // ギルド招待待ち状態の表示
        [SerializeField]
        private GameObject waiting;

        // 表示するパーツを保存しておく配列
        [SerializeField]
        private TopEmblemParts[] emblemPartsArray;

        [Space(5)]
        // 右のパーツ
        [SerializeField]
        private RightFrame rightFrame;

        [SerializeField]
        private NotMemberFrame notMemberFrame;

        [Space(5)]
        // フッター表示
        [SerializeField]
        private GameObject guildMemberFooter;

        [SerializeField]
        private GameObject notGuildMemberFooter;

        [Space(5)]
        // ギルドメニュー
        [SerializeField]
        private GuildMenu guildMenu;

        /// <summary>
        /// X position of the guild menu when hidden. InitGuildWindow resets it to 640, and both the
        /// open and close tweens use it as the off-screen end.
        /// </summary>
        private float moveFrom = 640f;

        /// <summary>
        /// Length of each menu slide in seconds, so opening and closing each take 0.1s.
        /// </summary>
        private float tweenTime = 0.1f;

        /// <summary>
        /// Set true by OnGuildMenuButton and false by MenuClose. RootEnable hides the receiver
        /// object but leaves this flag as it is.
        /// </summary>
        private bool receiverActive;

        private bool isBattle;

        /// <summary>
        /// Set from outside before Setup when arriving from the search list. Setup then shows this
        /// guild, and RootEnable counts a non-null value as having a guild to show.
        /// </summary>
        private GuildDetail _selectedGuild;

        /// <summary>
        /// Chosen in Setup: a random character of MyGuild for members, or the "Top" character
        /// otherwise.
        /// </summary>
        private GuildCharacter guildCharacter;

        public Text MemberName
        {
            get
            {
                return memberName;
            }
        }

        public Text MemberTitle
        {
            get
            {
                return memberTitle;
            }
        }

        public RightFrame RightFrame
        {
            get { return rightFrame; }
        }

        public NotMemberFrame NotMemberFrame
        {
            get { return notMemberFrame; }
        }

        public bool ReceiverActive
        {
            get { return receiverActive; }
        }

        public bool IsBattle
        {
            get
            {
                return isBattle;
            }
            set
            {
                isBattle = value;
            }
        }

        public GuildDetail SelectedGuild
        {
            get { return _selectedGuild; }
            set { _selectedGuild = value; }
        }

        public GuildCharacter GuildCharacter
        {
            get { return guildCharacter; }
        }

        // ギルド未加入/加入中のフッター表示を切り替える
        void FooterChange(bool isMember)
        {
            guildMemberFooter.SetActive(isMember);
            notGuildMemberFooter.SetActive(!isMember);
        }

        // 描画するための情報をセットアップ
        public void Setup()
        {
            // 表示中のギルドの一覧画面から遷移してきた場合
            if (SingletonMonoBehaviour<GuildSceneManager>.Instance.LastStateName == "SearchList")
            {
                // Arriving from the search list only refreshes the displayed guild and returns.
                // This path skips the waiting marker, BGM, header tips, role greyouts and the
                // LoadFinish call below. With no selected guild, SetupGuild returns at once.
                SetupGuild(_selectedGuild);
                return;
            }

            // Membership is decided by Menu.UserManager.Guild alone. MyGuild is still read for the
            // waiting marker on both paths.
            var hasGuild = Menu.UserManager.Guild != null;

            waiting.SetActive(SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_invite_waiting_user != null);

            if (hasGuild)
            {
                // Members get emblem parts loaded and the guild BGM. Non-members get the character
                // BGM in the else branch.
                SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemUI.LoadParts();
                SingletonMonoBehaviour<GuildSceneManager>.Instance.PlayGuildBgm();

                // 所属ギルド情報を反映
                SetupGuild(SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_detail);
                SingletonMonoBehaviour<Manager>.TryAction((Manager manager) =>
                {
                    manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.GuildMembersTop);
                });

                // Random.Range with int arguments excludes the maximum, so with 3 characters the
                // index is 0, 1 or 2. The array needs at least one entry, or the indexing fails.
                guildCharacter = SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.characters[
                    UnityEngine.Random.Range(
                        0, SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.characters.Length
                    )
                ];

                // 自分のギルドロールを確認して右下のボタンの表示を切り替える
                if (SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user.guild_role != null)
                {
                    // Master and sub_master are handled the same way: all greyouts are removed,
                    // and the waiting-member button is enabled unless the guild's join_type is 1.
                    // Any other role key, or no role at all, gets the greyed-out menu.
                    switch (SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild.guild_user.guild_role.key)
                    {
                        case "master":
                            guildMenu.RemoveGrayouts();
                            guildMenu.WaitingMemberButtonEnable(Menu.UserManager.Guild.join_type != 1);
                            break;

                        case "sub_master":
                            guildMenu.RemoveGrayouts();
                            guildMenu.WaitingMemberButtonEnable(Menu.UserManager.Guild.join_type != 1);
                            break;

                        default:
                            guildMenu.SetupGrayouts();
                            break;
                    }
                }
                else
                {
                    guildMenu.SetupGrayouts();
                }
            }
            else
            {
                // Non-members get the fixed "Top" character and the not-member frame in place of
                // SetupGuild.
                guildCharacter = SingletonMonoBehaviour<GuildSceneManager>.Instance.GetCharacter("Top");
                SingletonMonoBehaviour<GuildSceneManager>.Instance.PlayGuildCharacterBgm();
                notMemberFrame.Setup();

                SingletonMonoBehaviour<Manager>.TryAction((Manager manager) =>
                {
                    manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.GuildTop);
                });
            }

            // Both the member and non-member paths reach this, so the scene is told loading
            // finished either way.
            SingletonMonoBehaviour<GuildScene>.Instance.LoadFinish();
        }

        // 取得したギルドの情報を画面に反映
        void SetupGuild(GuildDetail guildDetail)
        {
            if (guildDetail == null) return;

            // Rank selects both the icon and the card texture; for example, rank 3 loads the part
            // named icon_guild_rank_3. The member count is shown as member_count/max_member_count,
            // for example 12/30.
            var guild = guildDetail.guild;

            // ギルドランクのセット
            guildRank.texture = (Texture)SingletonMonoBehaviour<GuildSceneManager>.Instance.GetParts("icon_guild_rank_" + guild.rank);
            guildRank.SetNativeSize();

            // ギルドマスター名のセット
            masterName.text = guild.master_user_name;

            // ギルドメンバーのセット
            memberCount.text = guild.member_count + "/" + guild.max_member_count;

            // ギルド名のセット
            guildName.text = guild.name;

			// 右のカード画像のセット
			cardImage.texture = (Texture)SingletonMonoBehaviour<GuildSceneManager>.Instance.GetCardTexture(guild.rank);

			// エンブレムの背景テクスチャのセット
			bgEmblemImage.texture = (Texture)SingletonMonoBehaviour<GuildSceneManager>.Instance.GetParts("bg_guild_menu");
			bgEmblemImage.SetNativeSize();

			// エンブレムパーツのセットアップ
			foreach (var v in emblemPartsArray.Select((v, i) => new { v, i }))
            {
                v.v.Initialize();
                v.v.Setup(guildDetail.guild_emblems[v.i]);
            }

            SetupGuildBattleButton();
            rightFrame.Setup(guildDetail);
            // The footer follows the player's own membership, not the displayed guild. A
            // non-member viewing a searched guild therefore still gets the non-member footer.
            FooterChange(Menu.UserManager.Guild != null);
        }

        // 加入ギルド名のセット
        public void SetGuildTitle(string _guildName)
        {
            guildName.text = _guildName;
        }

        void SetupGuildBattleButton()
        {
            // Reads IsBattle through the manager's TopUI. When IsBattle is false the button is
            // marked taboo and tinted gray; when it is true the button is not taboo and is tinted
            // white.
            guildBattleButton.SetTaboo(!SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.IsBattle);
            guildBattleButton.GetComponent<Image>().color = SingletonMonoBehaviour<GuildSceneManager>.Instance.TopUI.IsBattle ? Color.white : Color.gray;
        }

        public void AnimationEnable(bool value)
        {
            guildTopAnimator.SetBool("IsShow", value);
        }

        // ギルドタブ選択解除処理
        public void ClearScrollBar()
        {
            guildMemberFrame.Clear();
        }

        // ギルドタブのメンバーロールの属性変更
        public void MemberRootEnable(bool value)
        {
            memberRoot.SetActive(value);
        }

        // ロール表示
        public void NotMemberEnable(bool value)
        {
            notMemberRoot.SetActive(value);
        }

        // ギルドトップ画面の表示変更
        public void RootEnable(bool value)
        {
            rootObject.SetActive(value);

			// Either the player's own membership or a guild selected from the search list counts,
			// and this chooses between the member and non-member roots.
			var hasGuild = Menu.UserManager.Guild != null || _selectedGuild != null;

			// The receiver is always hidden here, and InitGuildWindow moves the menu back
			// off-screen, so the screen is shown with the menu closed.
			receiver.SetActive(false);
			memberRoot.SetActive(hasGuild);
			notMemberRoot.SetActive(!hasGuild);
			InitGuildWindow();
        }

        // ギルドメニューの位置を初期化するメソッド
        void InitGuildWindow()
        {
            // Places the menu at x 640, y 184.8. OnGuildMenuButton later sets y to 0 when it opens
            // the menu.
            moveFrom = 640;
            guildMenuRoot.transform.localPosition = new Vector3(moveFrom, 184.8f, 0);
            guildMenuRoot.SetActive(true);
        }

        // ギルドメニュー 閉じるボタン
        public void MenuClose()
        {
            receiverActive = false;
            // Slides back to the same moveFrom used when opening. The receiver is hidden at once,
            // not after the tween ends.
            var moveTo = moveFrom;
            LeanTween.moveLocalX(guildMenuRoot, moveTo, tweenTime);
            receiver.SetActive(receiverActive);
        }

        public void OnCreate()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Launch);
        }

        public void OnSearch()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Search);
        }

        public void OnWait()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.WaitingInvite);
        }

        public void OnGuildList()
        {
            // The search screen is switched to invite mode before the SearchList event is sent, so
            // it opens with that type.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SearchUI.Type = GuildSearchUI.SearchType.Invite;
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.SearchList);
        }

        public void OnHeadQuaterButton()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.HeadQuater);
        }

        public void OnEmblemButton()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Emblem);
        }

        // 防衛武器選択UIへ遷移するボタン
        public void OnWeaponSelectButton()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.LendWeapon);
        }

        public void OnMemberListButton()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.MemberList);
        }

        public void OnGuildMenuButton()
        {
            // The receiver is shown before the tween starts. The menu is first snapped to
            // x=moveFrom, y=0, so every open slides the same 640 units to 0 in 0.1s.
            receiverActive = true;
            receiver.SetActive(receiverActive);

            var moveTo = 0f;
            guildMenuRoot.SetActive(true);
            guildMenuRoot.transform.localPosition = new Vector3(moveFrom, 0, 0);
            LeanTween.moveLocalX(guildMenuRoot, moveTo, tweenTime);
        }

        public void OnMemberSearchButton()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.MemberSearch);
        }

        public void OnWaitingMemberListButton()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.WaitingMemberList);
        }

        // ギルド設定ボタン
        public void OnGuildSettingButton()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.MasterCommand);
        }

        public void OnRubyBankButton()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.RubyBank);
        }

        public void OnGuildBattleButton()
        {
            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.BattleTop);
        }

        IEnumerator LoadMySoulTexture()
        {
            // Loads the partner bundle for the user's JobTextureId and waits for it to finish
            // before reading the stand_ll texture from it.
            var parts = new AssetLoad.PartnerParts(Menu.UserManager.JobTextureId);
            yield return StartCoroutine(parts.LoadBundle());
            mySoulImage.texture = parts.LoadTexture("stand_ll");
            mySoulImage.SetNativeSize();
        }
    }
}
