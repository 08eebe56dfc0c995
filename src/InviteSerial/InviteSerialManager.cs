/*
 * Scene singleton that owns the invite-serial feature's state machine wrapper, scene flags, UI
 * canvas, data and assets, and exposes each through a static property. Every property goes through
 * Instance, so callers need the InviteSerial scene loaded; InviteSerialAction checks HasInstance
 * before loading it.
 */
using UnityEngine;
using Model;
using Nordatro;

namespace InviteSerial
{
    public class InviteSerialManager : SingletonMonoBehaviour<InviteSerialManager>
    {
        [SerializeField]
        private InviteSerialFSM state = null;
        [SerializeField]
        private InviteSerialScene scene = null;
        [SerializeField]
        private InviteSerial.UI.UICanvas uiCanvas = null;

        /// <summary>
        /// Created with the manager and kept for its whole life; ActionStandby clears them in place
        /// rather than replacing them.
        /// </summary>
        private InviteSerialData data = new InviteSerialData();
        private InviteSerialAsset asset = new InviteSerialAsset();

        public static InviteSerialData Data
        {
            get { return Instance.data; }
        }

        public static InviteSerialAsset Asset
        {
            get { return Instance.asset; }
        }

        public static InviteSerialFSM State
        {
            get { return Instance.state; }
        }

        public static InviteSerialScene Scene
        {
            get { return Instance.scene; }
        }

        public static InviteSerial.UI.UICanvas UI
        {
            get { return Instance.uiCanvas; }
        }
    }
}
