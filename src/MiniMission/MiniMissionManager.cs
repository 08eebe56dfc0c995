/*
 * Scene singleton for the mini mission screen that gives static access to its state machine, scene
 * flags, three canvases, asset holder and data holder. Each accessor reads through the singleton's
 * Instance, so callers need the manager's scene to be loaded; the scene action checks HasInstance
 * before using them. The asset and data holders are created with the component, while the rest are
 * assigned in the inspector.
 */
namespace MiniMission {
	using Nordatro;
	using UnityEngine;

	public class MiniMissionManager : SingletonMonoBehaviour<MiniMissionManager> {
		[SerializeField]
		private MiniMissionFSM state;

		[SerializeField]
		private MiniMissionScene scene;

		[SerializeField]
		private UI.UICanvas uiCanvas;

		[SerializeField]
		private UI.ScrollCanvas scrollCanvas;

		[SerializeField]
		private UI.FrontCanvas frontCanvas;

		/// <summary>
		/// Plain objects owned by this instance, so they are created and discarded along with the
		/// manager.
		/// </summary>
		private MiniMissionAsset asset = new MiniMissionAsset();
		private MiniMissionData data = new MiniMissionData();

		public static MiniMissionAsset Asset {
			get {
				return SingletonMonoBehaviour<MiniMissionManager>.Instance.asset;
			}
		}

		public static MiniMissionData Data {
			get {
				return SingletonMonoBehaviour<MiniMissionManager>.Instance.data;
			}
		}

		public static MiniMissionFSM State {
			get {
				return SingletonMonoBehaviour<MiniMissionManager>.Instance.state;
			}
		}

		public static MiniMissionScene Scene {
			get {
				return SingletonMonoBehaviour<MiniMissionManager>.Instance.scene;
			}
		}

		public static UI.UICanvas UI {
			get {
				return SingletonMonoBehaviour<MiniMissionManager>.Instance.uiCanvas;
			}
		}

		public static UI.ScrollCanvas Scroll {
			get {
				return SingletonMonoBehaviour<MiniMissionManager>.Instance.scrollCanvas;
			}
		}

		public static UI.FrontCanvas Front {
			get {
				return SingletonMonoBehaviour<MiniMissionManager>.Instance.frontCanvas;
			}
		}
	}
}
