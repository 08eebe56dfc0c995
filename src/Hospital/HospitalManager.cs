/*
 * Scene-wide singleton that gives hospital code static access to one shared HospitalData,
 * HospitalAsset, FSM wrapper, scene-state component and the two UI canvases. Data and Asset are
 * created along with the component, and the others are inspector references. Every static accessor
 * goes through Instance, so they work only while the singleton exists.
 */
using Hospital.UI;
using Nordatro;
using UnityEngine;

namespace Hospital
{
    public class HospitalManager : SingletonMonoBehaviour<HospitalManager>
    {
        [SerializeField] private HospitalFSM state;
        [SerializeField] private HospitalScene scene;

        [SerializeField] private UI.UICanvas uiCanvas;
        [SerializeField] private UI.FrontCanvas uiFront;
        
        
        
        /// <summary>
        /// Lives as long as this component; ActionStandby clears it rather than replacing it.
        /// </summary>
        private HospitalData data = new HospitalData();
        private HospitalAsset asset = new HospitalAsset();

        public static HospitalData Data
        {
            get { return Instance.data; }
        }

        public static HospitalAsset Asset
        {
            get { return Instance.asset; }
        }

        public static HospitalFSM State
        {
            get { return Instance.state; }
        }

        public static HospitalScene Scene
        {
            get { return Instance.scene; }
        }
        
        public static UI.UICanvas UI
        {
            get { return Instance.uiCanvas; }
        }

        public static FrontCanvas Front
        {
            get { return Instance.uiFront; }
        }
    }
}
