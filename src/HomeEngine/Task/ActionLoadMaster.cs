/*
 * A load step that compares the local master data version with the version reported in MyData.
 * Only when the local copy is older does it download a new master data set and install it before
 * ending.
 */
using Menu;
using Model;
using NodeCanvas.Framework;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Collections;

namespace HomeEngine.Task
{
    public class ActionLoadMaster : HomeLoadTask
    {
        IEnumerator loadMaster;

        protected override string info
        {
            get { return "LoadMaster"; }
        }

        protected override void OnExecute()
        {
            loadMaster = LoadMaster();
            loadMaster.MoveNext();
        }

        protected override void OnUpdate()
        {
            if(loadMaster != null && !loadMaster.MoveNext()) {
                loadMaster = null;
            }

            if(loadMaster == null) {
                EndAction();
            }
        }

        IEnumerator LoadMaster()
        {
            var mydata = HomeScene.State.Data.MyData;

            // The flag is also the wait condition: it is set before the request and cleared in the
            // callback. For example, a local version of 12 against a server version of 13 triggers
            // a download, while 13 against 13 skips the wait entirely.
            bool updateMasterData = false;
            MasterDataSet masterData = null;
            if(Nordatro.MasterData.Version < mydata.master_data_version) {
                updateMasterData = true;
                ApiCall.GetMasterData(data => {
                    masterData = data;
                    updateMasterData = false;
                });
            }

            while(updateMasterData) {
                yield return null;
            }

            // masterData stays null when no download was needed, so Set runs only after a fetch
            // that returned data.
            if(masterData != null) {
                Nordatro.MasterData.Set(masterData);
            }
        }
    }
}
