/*
 * Guild node-canvas action that prepares the guild scene. It shows the loading screen, then
 * OnUpdate steps LoadData once per update. LoadData sends the my-guild request and, while it is
 * outstanding, loads the guild parts textures and two effect prefabs into the scene manager. It
 * finishes only after the response has filled the guild, role and plan type data. After that, each
 * update sends the Dispatch event once the scene manager's startFlag is set.
 */
using System.Collections;
using Nordatro;
using Model;

namespace GuildEngine
{
    [LegacyNodeCanvas.Category("Guild")]
    public class GuildLoadAction : LegacyNodeCanvas.ActionTask
    {
        /// <summary>
        /// Effect animation ids that double as keys into EmblemUI.EffectPrefabs.
        /// </summary>
        const int EFFECT_KIRA_2 = 27;
        const int EFFECT_KIRA_3 = 28;

        IEnumerator loadData;

        protected override void OnExecute()
        {
            SceneFront.TryShowLoading(true, true);
            loadData = LoadData();
        }

        protected override void OnUpdate()
        {
            if (loadData != null)
            {
                if (!loadData.MoveNext())
                    loadData = null;
            }
            else 
            {
                // Polled on every update after loading, so Dispatch waits for startFlag.
                if (SingletonMonoBehaviour<GuildSceneManager>.Instance.startFlag)
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent(GuildSceneManager.SceneSendKey.Dispatch);
            }
        }

        protected override void OnStop()
        {
            // Marks the Guild label as active on the global header when leaving the load step.
            SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
                manager.HeaderButton.ActiveLabel(Global.UI.HeaderLabel.Guild));
        }

        IEnumerator LoadData()
        {

            bool isApi = true;
            ApiCall.GetMyGuild( (result) =>
                {
                    // Emptied before refilling so role ids from an earlier load do not remain.
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.RoleMembers.Clear();
                    foreach (var type in result.guild_plan_types) 
                        SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.typeList[type.id] = type.name;
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.typeList[0] = "指定なし";
                    // Without guild_detail, UserManager.Guild becomes null and GuildID 0.
                    Menu.UserManager.Guild = result.guild_detail != null ? result.guild_detail.guild : null;
                    SingletonMonoBehaviour<GuildSceneManager>.Instance.MyGuild = result;
                    GameData.GuildID = result.guild_detail != null ? result.guild_detail.guild.id : 0;
                    if (result.guild_roles != null)
                    {
                        SingletonMonoBehaviour<GuildSceneManager>.Instance.GuildRoles = result.guild_roles;
                        foreach (var role in result.guild_roles)
                            SingletonMonoBehaviour<GuildSceneManager>.Instance.MemberListUI.RoleMembers[role.id] = null;
                    }
                    isApi = false;
                });
            AssetLoad.GuildParts asset = null;
            if (asset == null)
            {
                asset = new AssetLoad.GuildParts();
                var load = asset.LoadBundle();
                // Advances the bundle load one step per yield, spreading it over updates.
                while (load.MoveNext())
                    yield return null;
            }
            foreach (var tex in asset.LoadAllAsset<UnityEngine.Texture2D>())
                SingletonMonoBehaviour<GuildSceneManager>.Instance.PartsTextures[tex.name] = tex;
            AssetLoad.EffectAnimation kira2asset = new AssetLoad.EffectAnimation(EFFECT_KIRA_2);
            var effectLoad = kira2asset.LoadBundle();
            while(effectLoad.MoveNext())
                yield return null;
            var obj = kira2asset.LoadObject("effect_l");
            SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemUI.EffectPrefabs[EFFECT_KIRA_2] = obj;
            AssetLoad.EffectAnimation kira3asset = new AssetLoad.EffectAnimation(EFFECT_KIRA_3);
            effectLoad = kira3asset.LoadBundle();
            while (effectLoad.MoveNext())
                yield return null;
            var obj2 = kira3asset.LoadObject("effect_l");
            SingletonMonoBehaviour<GuildSceneManager>.Instance.EmblemUI.EffectPrefabs[EFFECT_KIRA_3] = obj2;
            // Both effect assets are recorded in GeneralUI.AssetList after their prefabs are
            // stored.
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.AssetList.Add(kira2asset);
            SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.AssetList.Add(kira3asset);
            // The API wait comes last, so asset loading overlaps the request.
            while (isApi)
                yield return null;
        }
    }
}
