/*
 * Row button that sends its TitleId to the server through ApiCall.UpdateTitle. The title in the
 * reply then updates UserManager's title name, the current-title panel in TitleMaker and the
 * Status display.
 */
using Nordatro;
using Menu;
using Model;
using UnityEngine;

namespace StatusEngine
{
    public class TitleUpdateButton : MonoBehaviour
    {
        [SerializeField]
        private TitleMaker maker;
        [SerializeField]
        private Status status;

        /// <summary>
        /// Filled in by TitlePrefab.Setup and stays 0 until then.
        /// </summary>
        private int titleId;

        public int TitleId
        {
            get { return this.titleId; }
            set { this.titleId = value; }
        }

        /// <summary>
        /// 称号を設定
        /// </summary>
        private void OnClick()
        {
            ApiCall.UpdateTitle(this.titleId, UpdateTitle);
        }

        private void UpdateTitle(MyData mydata)
        {
            UserManager.title = mydata.title.name;
            this.maker.CurrentTitleSetup(mydata.title.id, mydata.title.name, mydata.title.description);
            this.status.SetupTitle(mydata.title.name);
        }
    }
}
