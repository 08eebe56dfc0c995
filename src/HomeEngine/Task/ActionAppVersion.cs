/*
 * A load step that asks the server whether the app version is current. OnExecute creates the
 * iterator and OnUpdate steps it by hand each frame, ending the action once the iterator finishes.
 * When an update is required the iterator never finishes, so the graph stays on this step behind
 * the update prompt.
 */
using Nordatro;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Collections;

namespace HomeEngine.Task
{
    public class ActionAppVersion : HomeLoadTask
    {
        IEnumerator versionCheck;

        protected override string info
        {
            get { return "AppVersion"; }
        }

        protected override void OnExecute()
        {
            versionCheck = AppVersionCheck();
            // The first step runs up to the first yield, so the request is sent in the same frame.
            // When version checking is off, the iterator has already ended, and the next OnUpdate
            // sees MoveNext return false and ends the action.
            versionCheck.MoveNext();
        }

        protected override void OnUpdate()
        {
            if(versionCheck != null && !versionCheck.MoveNext()) {
                versionCheck = null;
            }

            if(versionCheck == null) {
                EndAction();
            }
        }

        IEnumerator AppVersionCheck()
        {
            if(!AppVersion.IsVersionCheck) {
                yield break;
            }

            VersionCheckResult version = null;
            ApiCall.CheckVersion(AppVersion.VersionName, result => version = result);
            while(version == null) {
                yield return null;
            }
            AppVersion.VersionChecked();
            if(version.need_update) {
                SceneFront.TryShowUpdateVersion();
                SceneFront.TryShowLoading(false, true);
                // This endless loop keeps the action running, so loading never moves past this
                // step once an update is required.
                while(true) {
                    yield return null;
                }
            }
        }
    }
}
