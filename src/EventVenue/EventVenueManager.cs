/*
 * Singleton that gives static access to the venue's state machine, dynamic data, assets, scene
 * flags and UI canvas. The static EventId is a hand-off value: when the standby task stops, a
 * positive value is copied into the state machine and then reset to 0.
 */
using Nordatro;

namespace EventVenue
{
    using UnityEngine;

    /// <summary>
    /// Singleton.
    /// </summary>
    public class EventVenueManager : SingletonMonoBehaviour<EventVenueManager>
    {
        /// <summary>
        /// イベントID.
        /// </summary>
        public static int EventId = 0;

        /// <summary>
        /// 状態を取得.
        /// </summary>
        public static EventVenueFSM State
        {
            // Each accessor goes through Instance, so the venue scene's manager must exist.
            get { return Instance.fsm; }
        }

        /// <summary>
        /// シーンの動的な情報を取得.
        /// </summary>
        public static EventVenueData Data
        {
            get { return Instance.data; }
        }

        /// <summary>
        /// アセットを取得.
        /// </summary>
        public static EventVenueAsset Asset
        {
            get { return Instance.asset; }
        }

        /// <summary>
        /// シーン制御を取得.
        /// </summary>
        public static EventVenueScene Scene
        {
            get { return Instance.scene; }
        }

        /// <summary>
        /// UIコントロールを取得.
        /// </summary>
        public static UI.UICanvas UI
        {
            get { return Instance.uiCanvas; }
        }

        [SerializeField]
        private EventVenueFSM fsm;

        [SerializeField]
        private EventVenueScene scene;

        [SerializeField]
        private UI.UICanvas uiCanvas;

        /// <summary>
        /// Data and assets are plain objects created with the manager rather than set in the
        /// inspector.
        /// </summary>
        private EventVenueData data = new EventVenueData();
        private EventVenueAsset asset = new EventVenueAsset();
    }
}
