namespace TitleEngine
{
    using Nordatro;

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

        public UI.TitleDeviceChange DeviceChange { get { return this.deviceChange; } }

        public static UI.TitleCanvas Title { get { return TitleScene.Instance.titleCanvas; } }

        public static UI.FrontCanvas Front { get { return TitleScene.Instance.frontCanvas; } }
    }
}
