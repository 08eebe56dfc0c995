namespace TitleEngine.UI
{
    public class GameStart : UnityEngine.MonoBehaviour
    {
        public void SetActive(bool value)
        {
            this.gameObject.SetActive(value);
        }

        /// <summary>
        /// Tutorial players skip the update check entirely; others go to the downloader only when
        /// the rebuilt update list is non-empty.
        /// </summary>
        private void OnClick()
        {
            Nordatro.SceneFront.TryShowLoading(true);

            var nextScene = "Root";
            if (Nordatro.GameData.IsTutee)
            {
                nextScene = "Tutorial";
            }
            else
            {
                // The list is cleared before being rebuilt so files from an earlier check are not
                // counted again.
                DownloaderEngine.FileManager.ClearFiles();
                DownloaderEngine.FileManager.SetUpdateFile();
                if (0 < DownloaderEngine.FileManager.Files.Count)
                {
                    nextScene = "Downloader";
                }
            }

            UnityEngine.Application.LoadLevel(nextScene);
        }
    }
}
