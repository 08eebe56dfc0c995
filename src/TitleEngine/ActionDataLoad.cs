/*
 * Loads master data and then the player's data from the API, each step waiting until its callback
 * has stored a non-null result; the task ends once the iterator runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Model;
using Nordatro;
using Menu;

namespace TitleEngine {
    public class ActionDataLoad : TitleActionTask {
        private IEnumerator dataLoad;

        protected override string info {
            get { return "DataLoad"; }
        }

        protected override void OnExecute() {
            this.dataLoad = this.DataLoad();
        }

        protected override void OnUpdate() {
            // The task steps the iterator itself once per update; a finished iterator is dropped
            // and the action ends in that same update.
            if (this.dataLoad != null && !this.dataLoad.MoveNext()) {
            	this.dataLoad = null;
            }
            if (this.dataLoad == null) {
                this.EndAction();
            }
        }

        private IEnumerator DataLoad() {
            // MasterDataSetを受け取る
            MasterDataSet masterData = null;
            ApiCall.GetMasterData(data => masterData = data);
            while (masterData == null) {
                yield return null;
            }

            // MasterDataのロード
            MasterData.Set(masterData);

            // MyDataを受け取る
            MyData myData = null;
            ApiCall.GetMyData(data => myData = data);
            while (myData == null) {
                yield return null;
            }

            // MyDataのロード
            UserManager.SetMyData(myData);
        }
    }
}
