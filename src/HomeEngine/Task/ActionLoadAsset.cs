/*
 * A load step that fetches the home visuals in order. It loads the home base background, the
 * decoration texture, the leader weapon's girl and the current champion's job texture, pumping
 * each nested iterator one step per frame. Banner images are only queued. The outer iterator is
 * advanced from OnExecute and OnUpdate, and the action ends once it runs out.
 */
using Global.UI;
using HomeEngine.UI;
using HomeEngine.Utility;
using Nordatro;
using Menu;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Collections;
using UnityEngine;

namespace HomeEngine.Task
{
    public class ActionLoadAsset : HomeLoadTask
    {
        IEnumerator loadAsset;

        protected override string info
        {
            get { return "LoadAsset"; }
        }

        protected override void OnExecute()
        {
            loadAsset = LoadAsset();
            loadAsset.MoveNext();
        }

        protected override void OnUpdate()
        {
            if(loadAsset != null && !loadAsset.MoveNext()) {
                loadAsset = null;
            }

            if(loadAsset == null) {
                EndAction();
            }
        }

        IEnumerator LoadAsset()
        {
            var state = HomeScene.State;
            // MyData and its fields are read without null checks, so user data must already be
            // loaded before this step runs.
            var mydata = state.Data.MyData;

            var manager = Manager.Instance;
            // Without the global UI manager the background load is skipped and the sequence goes
            // straight to the decoration.
            if(manager != null) {
                int homebase = UserManager.homebaseId;
                var load = manager.Background.Basement.Load(homebase);
                while(load.MoveNext()) {
                    yield return null;
                }
            }

            // An id of zero or below means no decoration; any earlier decoration texture is then
            // unloaded so it is not shown again.
            if(0 < mydata.decoration_texture_id) {
                var load = state.Asset.LoadDecoration(mydata.decoration_texture_id);
                while(load.MoveNext()) {
                    yield return null;
                }
            }
            else {
                state.Asset.UnloadDecorationTexture();
            }

            var loadGirl = state.Asset.LoadGirl(mydata.leader_user_weapon.weapon_id,
                mydata.leader_user_weapon.IsBreak());
            while(loadGirl.MoveNext()) {
                yield return null;
            }

            if(mydata.current_champion != null) {
                var job = MasterData.GetJob(mydata.current_champion.job_id);
                var loadJob = state.Asset.LoadChampionJob(job.texture_id);
                while(loadJob.MoveNext()) {
                    yield return null;
                }
            }

            // Banners are only enqueued here, so the action can end before their images finish
            // downloading.
            if(mydata.banner != null) {
                state.Asset.LoadBannerEnqueue(mydata.banner.image_url);
            }
            // scroll_banners must not be null; an empty list simply queues nothing.
            foreach(var banner in mydata.scroll_banners) {
                state.Asset.LoadBannerEnqueue(banner.image_url);
            }
        }
    }
}
