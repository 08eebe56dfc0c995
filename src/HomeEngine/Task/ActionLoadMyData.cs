/*
 * A load step that requests the user's data and stores it in the home state and in UserManager. It
 * then brings the global chat area and selected area in line with that data. The wait is done by
 * polling, each frame, the variable the callback fills.
 */
using LogChatEngine;
using Menu;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Collections;

namespace HomeEngine.Task
{
    public class ActionLoadMyData : HomeLoadTask
    {
        IEnumerator loadMyData;

        protected override string info
        {
            get { return "LoadMyData"; }
        }

        protected override void OnExecute()
        {
            loadMyData = LoadMyData();
            loadMyData.MoveNext();
        }

        protected override void OnUpdate()
        {
            if(loadMyData != null && !loadMyData.MoveNext()) {
                loadMyData = null;
            }

            if(loadMyData == null) {
                EndAction();
            }
        }

        IEnumerator LoadMyData()
        {
            MyData mydata = null;
            ApiCall.GetMyData(data => mydata = data);
            // A callback that delivers null keeps this loop waiting; only non-null data lets the
            // load continue.
            while(mydata == null) {
                yield return null;
            }

            HomeScene.State.Data.MyData = mydata;
            UserManager.SetMyData(mydata);

            // When the current area changes, area chat is cleared so messages from the previous
            // area are not shown.
            if(Nordatro.GameData.ChatArea != mydata.current_area.id) {
                Nordatro.GameData.ChatArea = mydata.current_area.id;
                LogChatEngine.ChatManager.TryAction(chat => chat.ClearType(ChatType.Area));
            }
            if(Nordatro.GameData.SelectArea != mydata.normal_area_id) {
                Nordatro.GameData.SelectArea = mydata.normal_area_id;
            }
        }
    }
}
