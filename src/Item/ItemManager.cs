/*
 * Scene-wide singleton that exposes the item FSM, the scene flags, both canvases and the data and
 * asset holders through static properties. Tasks and UI use it to reach shared state without
 * holding references. Data and Asset are created with the component, and the rest come from
 * serialized fields.
 */
using Nordatro;
using UnityEngine;

namespace Item {
	public class ItemManager : SingletonMonoBehaviour<ItemManager> {
		[SerializeField] ItemFSM fsm;
		[SerializeField] ItemScene scene;
		[SerializeField] UI.UICanvas uiCanvas;
		[SerializeField] UI.FrontCanvas frontCanvas;

		ItemData data = new ItemData();
		ItemAsset asset = new ItemAsset();
		
		public static ItemFSM State {
			get {
				return Instance.fsm;
			}
		}

		public static ItemScene Scene {
			get {
				return Instance.scene;
			}
		}

		public static ItemData Data {
			get {
				return Instance.data;
			}
		}
		
		public static ItemAsset Asset {
			get {
				return Instance.asset;
			}
		}
		
		public static UI.UICanvas UI {
			get {
				return Instance.uiCanvas;
			}
		}
		
		public static UI.FrontCanvas Front {
			get {
				return Instance.frontCanvas;
			}
		}
	}
}
