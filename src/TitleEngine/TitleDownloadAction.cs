/*
 * Loads background asset bundle 0 in a Unity coroutine started from OnExecute, disposes the loader
 * once the bundle has loaded, and then ends the action.
 */
namespace TitleEngine
{
    using System.Collections;

    public class TitleDownloadAction : TitleActionTask
    {
        protected override string info
        {
            get
            {
                return "Download";
            }
        }

        protected override void OnExecute()
        {
            this.StartCoroutine(this.Download());
        }

        private IEnumerator Download()
        {
            using (AssetLoad.BackgroundParts asset = new AssetLoad.BackgroundParts(0))
            {
                IEnumerator load = asset.LoadBundle();
                while (load.MoveNext())
                {
                    yield return null;
                }
            }
            // Runs after the using block, so the loader is already disposed when the action ends.
            this.EndAction();
        }
    }
}
