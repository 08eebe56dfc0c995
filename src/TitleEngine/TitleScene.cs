namespace TitleEngine
{
    using Nordatro;
    using DG.Tweening;

    /// <summary>
    /// Single instance giving static access to the title and front canvases; Title and Front need
    /// that instance to exist.
    /// </summary>
    public class TitleScene : SingletonMonoBehaviour<TitleEngine.TitleScene>
    {
        [UnityEngine.SerializeField]
        private UI.TitleCanvas titleCanvas;

        [UnityEngine.SerializeField]
        private UI.FrontCanvas frontCanvas;

        [UnityEngine.SerializeField]
        private UI.TitleDeviceChange deviceChange;

        /// <summary>
        /// The title scene's state machine; the takeover and title tasks move it on with SendEvent.
        /// </summary>
        [UnityEngine.SerializeField]
        private NodeCanvas.StateMachines.FSMOwner owner;

        /// <summary>
        /// Black cover laid over the title when a story or comic shown from the title closes.
        /// </summary>
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Image blackBG;

        private TitleData data = new TitleData();

        public UI.TitleDeviceChange DeviceChange { get { return this.deviceChange; } }

        /// <summary>
        /// The login result kept for the later title steps (voices of the company logo, ...).
        /// </summary>
        public static TitleData Data { get { return TitleScene.Instance.data; } }

        /// <summary>
        /// A player who has not finished the tutorial has no account worth taking over from.
        /// </summary>
        public bool UnusedUser { get { return GameData.IsTutee; } }

        public void SendEvent(Task.EventKey key)
        {
            this.owner.SendEvent<Task.EventKey>(string.Empty, key);
        }

        public void FadeBlackBG()
        {
            this.blackBG.gameObject.SetActive(true);
            this.blackBG.color = new UnityEngine.Color(0f, 0f, 0f, 0f);
            this.blackBG.DOFade(1f, 0.3f);
        }

        /// <summary>
        /// Leaves the title: a tutee goes to the tutorial, others to the downloader when files
        /// remain, else to Root.
        /// </summary>
        public static void GameStart()
        {
            SceneFront.TryShowLoading(true);

            var nextScene = "Root";
            if (GameData.IsTutee)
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

            UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);
        }

        public static UI.TitleCanvas Title { get { return TitleScene.Instance.titleCanvas; } }

        public static UI.FrontCanvas Front { get { return TitleScene.Instance.frontCanvas; } }
    }
}
