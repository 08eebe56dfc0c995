/*
 * Singleton for the formation scene. It owns the state machine wrapper, the scene flags, both
 * canvases, and one FormationData and one FormationAsset. The static properties reach all of these
 * through Instance, so they work only while the scene object exists. FormationAction checks
 * HasInstance before loading the scene.
 */
using Formation.UI;
using Nordatro;

namespace Formation
{
    public class FormationManager : SingletonMonoBehaviour<FormationManager>
    {
        #region member
        public static int InitialDeckSequence = 0;

        #region serialize field
        [UnityEngine.SerializeField]
        private FormationFSM fsm;
        [UnityEngine.SerializeField]
        private FormationScene scene;

        [UnityEngine.SerializeField]
        private UICanvas uiCanvas;
        [UnityEngine.SerializeField]
        private FrontCanvas frontCanvas;
        #endregion serialize field

        /// <summary>
        /// Plain objects that live as long as the manager. Their Clear methods reset them in place
        /// instead of replacing them.
        /// </summary>
        private FormationData data = new FormationData();
        private FormationAsset asset = new FormationAsset();
        #endregion member

        #region property
        public static FormationData Data { get { return Instance.data; } }
        public static FormationAsset Asset { get { return Instance.asset; } }
        public static FormationFSM State { get { return Instance.fsm; } }
        public static FormationScene Scene { get { return Instance.scene; } }
        public static UICanvas UI { get { return Instance.uiCanvas; } }
        public static FrontCanvas Front { get { return Instance.frontCanvas; } }
        #endregion property
    }
}
