/*
 * Scene singleton that owns one SupplyData and one SupplyAsset and exposes them through static
 * properties, together with the serialized state machine, scene flags and UI canvas. Tasks and UI
 * reach this shared state only through these properties, so the singleton Instance must exist
 * first.
 */
using UnityEngine;
using Nordatro;
using Nordatro.UI;
using Supply.Task;
using Supply.UI;

namespace Supply
{
    public class SupplyManager : SingletonMonoBehaviour<SupplyManager>
    {
        [SerializeField]
        private SupplyFSM state;

        [SerializeField]
        private SupplyScene scene;

        [SerializeField]
        private UICanvas uiCanvas;

        private SupplyData data = new SupplyData();

        private SupplyAsset asset = new SupplyAsset();

        public static SupplyData Data
        {
            get { return Instance.data; }
        }

        public static SupplyAsset Asset
        {
            get { return Instance.asset; }
        }

        public static SupplyFSM State
        {
            get { return Instance.state; }
        }

        public static SupplyScene Scene
        {
            get { return Instance.scene; }
        }

        public static UICanvas UI
        {
            get { return Instance.uiCanvas; }
        }
    }
}
