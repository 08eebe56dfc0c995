/*
 * Plays the area-move transition for the area in WarRoomManager.State.AreaId and loads that area's
 * quests in the meantime. The enumerator is advanced once on execute and then on each update, and
 * the task ends when it finishes. The move effect is loaded, attached and played, and quest
 * loading runs while the tween is playing. Afterwards the effect is destroyed and unloaded, the
 * quest screen is shown, and the open tween plays.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using Nordatro;
using Menu;
using Model;
using WarRoom;
using WarRoom.UI;

namespace WarRoom.Task
{
    /// <summary>
    /// エリア移動演出
    /// </summary>
    public class ActionMove : WarRoomActionTask
    {
        IEnumerator enumerator;

        protected override string info
        {
            get { return "Move"; }
        }

        protected override void OnExecute()
        {
            base.OnExecute();
            enumerator = MoveArea();
            enumerator.MoveNext();
        }

        protected override void OnUpdate()
        {
            if (enumerator != null)
            {
                if (!enumerator.MoveNext())
                {
                    enumerator = null;
                }
            }

            if (enumerator == null)
            {
                EndAction();
            }
        }

        IEnumerator MoveArea()
        {
            SceneFront.TryShowLoading(false, true);
            WarRoomManager.Front.EnableReceiver(true);

            var areaId = WarRoomManager.State.AreaId;
            WarRoomManager.UI.Area.SetMoveArea(areaId);

            var loadEffect = WarRoomManager.Asset.LoadMoveEffect();

            while (loadEffect.MoveNext()) { yield return null; }

            var effect = WarRoomManager.Asset.MoveEffectObject();
            WarRoomManager.UI.Area.Tween.SetEffect(effect);

            var tween = WarRoomManager.UI.Area.Tween.PlayMove();
            // LoadQuest is shared with ActionQuest; stepping it while the move tween plays hides
            // the server round trips behind the animation.
            var loadQuest = ActionQuest.LoadQuest(areaId);

            while (loadQuest.MoveNext()) { yield return null; }

            SceneFront.TryShowLoading(false, true);

            // If the quests finish loading first, this waits out the rest of the tween so the
            // effect is not destroyed mid-play.
            while (tween.IsPlaying()) { yield return null; }

            WarRoomManager.UI.Area.Tween.DestroyEffect();

            var unload = WarRoomManager.Asset.UnloadMoveEffect();

            while (unload.MoveNext()) { yield return null; }

            WarRoomManager.UI.EventBG.SetActive(false);

            WarRoomManager.UI.WorldMap.SetActive(true);
            WarRoomManager.UI.WorldMap.SetBlur(true);

            WarRoomManager.UI.Area.SetActive(false);

            WarRoomManager.UI.Quest.SetActive(true);
            WarRoomManager.UI.Quest.Setup(areaId);
            WarRoomManager.UI.Menu.Item.SetActive(true);
            WarRoomManager.UI.Menu.Item.Restart();

            var uAreas = WarRoomManager.Data.UserAreas;
            var uArea = uAreas.FindData(ua => ua.area_id == areaId);
            WarRoomManager.UI.Menu.SetPathName(uArea.area.name);

            var open = WarRoomManager.UI.Area.Tween.PlayOpen();

            while (open.IsPlaying()) { yield return null; }

            // Resetting after the open tween returns the area tween to its starting state for the
            // next move.
            WarRoomManager.UI.Area.Tween.Reset();
        }
    }
}
