/*
 * A setup step that fills the home top view from MyData and the loaded assets, then ends. It sets
 * the decoration, the assistant girl, the still banner, the sliding banners and the header's area
 * names. The decoration and girl textures are read from HomeScene.State.Asset, so they are
 * expected to be loaded already.
 */
using Global.UI;
using HomeEngine.UI;
using Nordatro;
using Menu;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using UnityEngine;

namespace HomeEngine.Task
{
    public class ActionSetView : HomeSetupTask
    {
        protected override string info
        {
            get { return "SetView"; }
        }

        protected override void OnExecute()
        {
            var asset = HomeScene.State.Asset;
            var mydata = HomeScene.State.Data.MyData;

            HomeScene.Canvas.Top.Setup(mydata);
            // A null decoration texture clears the decoration instead of leaving an older one in
            // place.
            if(asset.DecorationTexture != null) {
                HomeScene.Canvas.Top.SetDecoration(asset.DecorationTexture);
            }
            else {
                HomeScene.Canvas.Top.SetDecoration(null);
            }
            // The girl's voice stays off while the view is built; ActionSetupFinish turns it back
            // on.
            HomeScene.GirlVoiceEnable(false);
            // A lost leader weapon skips girl setup entirely.
            if(!mydata.leader_user_weapon.IsLost()) {
                int weaponId = mydata.leader_user_weapon.weapon_id;
                AssistantGirl girl = HomeScene.Canvas.Top.Girl;
                girl.Setup(weaponId, asset.GirlTexture);
            }
            if(mydata.banner != null) {
                HomeScene.Canvas.Top.StilBanner.SetActive(true);
                HomeScene.Canvas.Top.StilBanner.Setup(mydata.banner);
            }
            else {
                HomeScene.Canvas.Top.StilBanner.SetActive(false);
            }
            // Clearing first keeps slides from an earlier pass from piling up when the view is set
            // up again.
            HomeScene.Canvas.Top.DragBanner.Clear();
            HomeScene.Canvas.Top.DragBanner.MakeSlide(mydata.scroll_banners);

            Manager.TryAction(manager => {
                string areaName = mydata.current_area.pub_name;
                string subName = mydata.current_area.name;
                manager.HeaderText.SetPubArea(areaName, subName);
                manager.OneLineLog.SetReducedSize(false);
            });
            EndAction();
        }
    }
}
