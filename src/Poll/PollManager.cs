/*
 * Single scene-wide access point for the poll screen. Static properties resolve through the
 * singleton Instance to the state machine, scene flags, data, assets and the three UI canvases.
 * The data and asset objects are created with the manager, while the rest come from serialized
 * scene references.
 */
using UnityEngine;
using Nordatro;
using Poll.UI;

namespace Poll
{
	public class PollManager : SingletonMonoBehaviour<PollManager>
	{
		[SerializeField]
		private PollFSM state;
		[SerializeField]
		private PollScene scene;
		[SerializeField]
		private UICanvas uiCanvas;
		[SerializeField]
		private FrontCanvas uiFront;
		[SerializeField]
		private ScrollCanvas uiScroll;

		private PollData data = new PollData();
		private PollAsset asset = new PollAsset();

		// Properties
		public static PollFSM State { get { return Instance.state; } }
		public static PollScene Scene { get { return Instance.scene; } }
		public static PollData Data { get { return Instance.data; } }
		public static PollAsset Asset { get { return Instance.asset; } }
		public static UICanvas UI { get { return Instance.uiCanvas; } }
		public static FrontCanvas Front { get { return Instance.uiFront; } }
		public static ScrollCanvas Scroll { get { return Instance.uiScroll; } }
	}
}
