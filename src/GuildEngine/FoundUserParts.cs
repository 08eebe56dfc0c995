/*
 * A row in the guild invite search results. It shows a waiting user's profile, lets the guild send
 * that user an invite or open their status screen, and loads the user's leader weapon image when
 * the row becomes visible. SetupParts must be called first, because the invite, detail and texture
 * paths all read the stored user. Leader weapon textures are shared between rows through the
 * GeneralUI.WeaponTextures dictionary. A null value there marks a load in progress, so other rows
 * wait for that texture instead of loading the same bundle again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Global;
using Global.UI;
using Nordatro;
using Menu;
using RestKit;
using StatusEngine;
using UnityEngine;

namespace GuildEngine
{
    public class FoundUserParts : CameraTarget
    {
        public UITexture FaceTexture { get { return this.faceTexture; } }
        public Model.User User { get { return this._user; } }
        
        [SerializeField] private UILabel memberName;
        [SerializeField] private UILabel memberTitle;
        [SerializeField] private UILabel memberRank;
        [SerializeField] private UILabel memberClass;
        [SerializeField] private UILabel lastLogin;
        [SerializeField] private UILabel guildPlan;
        [SerializeField] private ButtonEvent inviteButton;
        [SerializeField] private UITexture faceTexture;
        [SerializeField] private UIDragCamera dragCamera;

        /// <summary>
        /// Set by SetupParts. While it is null, LoadTexture does nothing.
        /// </summary>
        private Model.User _user;

        public void SetupParts(Model.GuildInviteWaitingUser waitingUser)
        {
            this._user = waitingUser.user;
            this.memberName.text = waitingUser.user.name;
            this.memberTitle.text = "[" + waitingUser.user.title.name + "]";
            this.memberClass.text = waitingUser.user.pvp_class;
            this.memberRank.text = waitingUser.user.rank.ToString();
            this.lastLogin.text = waitingUser.user.last_login;
            // plan_type is used directly as an index into the launch type names, so it must fall
            // within that list's range.
            this.guildPlan.text = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.typeList[waitingUser.plan_type];
        }

        public void SetupCamera(UIDraggableCamera draggableCamera)
        {
            this.dragCamera.draggableCamera = draggableCamera;
        }

        public void OnSendInviteButton()
        {
            ApiCall.SendGuildInvite(UserManager.Guild.id, this._user.id, (call) => {
                                        SceneFront.TryShowConfirm(this._user.name + "さんをギルドに招待しました", null);
                                        inviteButton.SetTaboo(true);
                                        inviteButton.GetComponent<UI2DSprite>().color = Color.gray;
                                    });
        }

        public void OnDetailButton()
        {
            SingletonMonoBehaviour<StatusSceneManager>.TryAction(status =>
            {
                status.StartOtherStatus(this._user.id);
            });
        }

        /// <summary>
        /// Unity calls these when the renderer leaves or enters a camera's view. The children are
        /// switched off while off-screen, and a texture load is started each time the row becomes
        /// visible again.
        /// </summary>
        private void OnBecameInvisible()
        {
            ChildActive(false);
        }

        private void OnBecameVisible()
        {
            ChildActive(true);
            this.StartCoroutine(LoadTexture());
        }

        private IEnumerator LoadTexture()
        {
            if (this._user != null)
            {
                var _weapon = Nordatro.MasterData.Weapons[_user.leader_weapon_id];
                var weaponId = _user.leader_weapon_id;

                if (weaponId > 0)
                {
                    if (!Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures.Keys.Contains(weaponId))
                    {
                        // Storing null first claims this weapon id. Rows that become visible while
                        // the bundle is loading find the key, take the else branch and wait for
                        // the real texture.
                        Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId] = null;
                        var parts = new AssetLoad.WeaponParts(_weapon.id);
                        yield return StartCoroutine(parts.LoadBundle());
                        Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId] = parts.LoadTexture("stand_s");
                        faceTexture.mainTexture = parts.LoadTexture("stand_s");
                    }
                    else
                    {
                        // Waits one frame at a time until the row that claimed this id stores its
                        // texture.
                        while(Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId] == null)
                        {
                            yield return null;
                        }

                        faceTexture.mainTexture = Nordatro.SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId];
                    }
                }
            }
        }
    }
}
