/*
 * List entry for a pending guild join request. SetupParts fills labels from the request's user and
 * guild plan, the approval button asks for confirmation before calling the accept API, and the
 * detail button opens the applicant's status. Visibility callbacks toggle child objects and, on
 * becoming visible, load the face texture from the user's leader weapon, sharing one texture per
 * weapon id through a dictionary on the guild scene's general UI so entries with the same weapon
 * load its bundle once.
 */
using Nordatro;
using Model;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace GuildEngine
{
    public class WaitingUserParts : Menu.CameraTarget
    {
        [SerializeField]
        UILabel memberName;

        [SerializeField]
        UILabel memberTitle;

        [SerializeField]
        UILabel memberRank;

        [SerializeField]
        UILabel memberClass;

        [SerializeField]
        UILabel lastLogin;

        [SerializeField]
        UILabel guildPlan;

        [SerializeField]
        UITexture faceTexture;

        [SerializeField]
        UIDragCamera dragCamera;

        /// <summary>
        /// Set by SetupParts; LoadTexture does nothing until it is set.
        /// </summary>
        GuildJoinRequest _req;
        User _user;

        public UITexture FaceTexture
        {
            get { return faceTexture; }
        }

        public User User
        {
            get { return _user; }
        }

        public void SetupParts(GuildJoinRequest req)
        {
            _user = req.user;

            _req = req;

            memberName.text = req.user.name;

            memberTitle.text = "[" + req.user.title.name + "]";

            memberClass.text = req.user.pvp_class;

            memberRank.text = req.user.rank.ToString();

            lastLogin.text = req.user.last_login;

            // The request's guild plan_type indexes the launch-type list to get its label.
            guildPlan.text = SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.typeList[req.guild.plan_type];
        }

        public void SetupCamera(UIDraggableCamera draggableCamera)
        {
            dragCamera.draggableCamera = draggableCamera;
        }

        public void OnApprovalButton()
        {
            SceneFront.TryShowSelect(_req.user.name + "さんの申請を承認しますか？", v =>
            {
                // Only a positive answer calls the API; on success a message is shown, and
                // dismissing it sends Top to the guild scene.
                if (v)
                {
                    ApiCall.AcceptGuildJoinRequest(_req.guild.id, _req.user.id, (GuildResult call) =>
                    {
                        SceneFront.TryShowConfirm(_req.user.name + "さんがギルドに加入しました！", () =>
                        {
                            SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>(GuildSceneManager.SceneSendKey.Top);
                        });
                    });
                }
            });
        }

        public void OnDetailButton()
        {
            StatusEngine.StatusSceneManager.TryAction(status =>
            {
                status.StartOtherStatus(_req.user.id);
            });
        }

        /// <summary>
        /// Children are hidden while the object is not rendered and shown again when it is.
        /// </summary>
        void OnBecameInvisible()
        {
            ChildActive(false);
        }

        void OnBecameVisible()
        {
            ChildActive(true);

            // Each time the entry becomes visible the texture load runs again; weapons already
            // stored resolve without loading.
            StartCoroutine(LoadTexture());
        }

        IEnumerator LoadTexture()
        {
            if (_req != null)
            {
                // Looks the weapon up by the user's leader_weapon_id and skips loading when its id
                // is 0 or less.
                Weapon _weapon = Nordatro.MasterData.Weapons[_user.leader_weapon_id];

                int weaponId = _weapon.id;

                if (weaponId > 0)
                {
                    // The first entry for a weapon stores null as a placeholder before loading, so
                    // other entries with that weapon wait in the else branch instead of starting a
                    // second load.
                    if (!SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures.Keys.Contains(weaponId))
                    {
                        SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId] = null;

                        var parts = new AssetLoad.WeaponParts(_weapon.id);

                        yield return StartCoroutine(parts.LoadBundle());

                        SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId] = parts.LoadTexture("stand_s");

                        faceTexture.mainTexture = parts.LoadTexture("stand_s");
                    }
                    else
                    {
                        // Waits one frame at a time until the loading entry replaces the null
                        // placeholder.
                        while (SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId] == null)
                        {
                            yield return null;
                        }

                        faceTexture.mainTexture = SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.WeaponTextures[weaponId];
                    }
                }
            }
        }
    }
}
