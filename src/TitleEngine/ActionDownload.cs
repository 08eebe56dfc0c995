/*
 * Downloads one background asset bundle, advancing its loader once per update and ending when it
 * completes; the loading indicator is hidden whenever the task stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using AssetLoad;
using Nordatro;

namespace TitleEngine {
    public class ActionDownload : TitleActionTask {
        private IEnumerator download;

        protected override string info {
            get { return "Download"; }
        }

        protected override void OnExecute() {
            this.download = Download();
        }

        protected override void OnUpdate() {
            if (this.download != null && !this.download.MoveNext()) {
                this.download = null;
            }
            if (this.download == null) {
                this.EndAction();
            }
        }

        protected override void OnStop() {
            // Runs on any stop, whether the download finished or not.
            SceneFront.TryShowLoading(false, true);
        }

        private IEnumerator Download() {
            // The using block disposes the BackgroundParts once its load enumerator reports no
            // more steps.
            using (var asset = new BackgroundParts(0)) {
                var load = asset.LoadBundle();
                while (load.MoveNext()) {
                    yield return null;
                }
            }
        }
    }
}
