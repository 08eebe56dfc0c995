/*
 * Chooses the next scene and begins loading it without activating it. A tutee goes to Tutorial.
 * Otherwise the file list is rebuilt, and Downloader is chosen when any files are pending, or Root
 * when none are.
 */
namespace TitleEngine
{
    using System.Collections;
    using UnityEngine;
    using DownloaderEngine;

    public class TitleNextLevelAction : TitleActionTask
    {
        protected override string info
        {
            get
            {
                return "NextLevel";
            }
        }

        protected override void OnExecute()
        {
            this.nextScene = this.NextScene();
        }

        protected override void OnUpdate()
        {
            if (this.nextScene != null && !this.nextScene.MoveNext())
            {
                // The action ends once NextScene finishes, even though the scene load itself may
                // still be in progress.
                base.EndAction();
                this.nextScene = null;
            }
        }

        private IEnumerator NextScene()
        {
            string sceneName = "Root";
            if (Nordatro.GameData.IsTutee)
            {
                sceneName = "Tutorial";
            }
            else
            {
                FileManager.ClearFiles();
                FileManager.SetUpdateFile();
                if (0 < FileManager.Files.Count)
                {
                    sceneName = "Downloader";
                }
            }
            // The operation is kept on the shared TitleState, and setting allowSceneActivation to
            // false stops the loaded scene from activating on its own.
            this.TitleState.AsyncLoad = Application.LoadLevelAsync(sceneName);
            this.TitleState.AsyncLoad.allowSceneActivation = false;
            if (this.TitleState.AsyncLoad.progress < 0.8f)
            {
                yield return null;
            }
            yield break;
        }

        private IEnumerator nextScene;
    }
}
