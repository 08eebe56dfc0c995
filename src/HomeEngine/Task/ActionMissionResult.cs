/*
 * A setup step that, when MyData reports a finished hunt, shows the loading screen and opens the
 * mission scene. It then waits for that scene to disable itself before ending. Without a finished
 * hunt no iterator is created, and the first OnUpdate ends the action.
 */
using Nordatro;
using Menu;
using MissionEngine;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Collections;

namespace HomeEngine.Task
{
    public class ActionMissionResult : HomeSetupTask
    {
        IEnumerator missionResult;

        protected override string info
        {
            get { return "MissionResult"; }
        }

        protected override void OnExecute()
        {
            var mydata = HomeScene.State.Data.MyData;
            if(mydata.hunting_finished) {
                SceneFront.TryShowLoading(true, true);
                missionResult = MissionResult();
                missionResult.MoveNext();
            }
        }

        protected override void OnUpdate()
        {
            if(missionResult != null && !missionResult.MoveNext()) {
                missionResult = null;
            }

            if(missionResult == null) {
                EndAction();
            }
        }

        IEnumerator MissionResult()
        {
            var scene = MissionScene.Instance;
            // With no MissionScene instance the iterator ends at once, and the next OnUpdate ends
            // the action.
            if(scene == null) {
                yield break;
            }

            scene.LoadStart();
            scene.SetEnable(true, true);
            while(scene.IsEnable) {
                yield return null;
            }
        }
    }
}
