/*
 * Scene-wide singleton that hands out the serialized state machine, scene flags and UI, plus one
 * data store and one asset store per instance. The static accessors read through Instance, so
 * tasks reach shared state without holding references.
 */
using Nordatro;
using UnityEngine;
using Present.UI;

namespace Present
{
	public class PresentManager : SingletonMonoBehaviour<PresentManager>
	{
		[SerializeField] PresentFSM state;
		[SerializeField] PresentScene scene;
		[SerializeField] Present.UI.UICanvas uiCanvas;

		PresentData data = new PresentData();
		PresentAsset asset = new PresentAsset();

		public static PresentFSM State { get { return Instance.state; } }
		public static PresentScene Scene { get { return Instance.scene; } }
		public static PresentData Data { get { return Instance.data; } }
		public static PresentAsset Asset { get { return Instance.asset; } }
		public static UICanvas UI { get { return Instance.uiCanvas; } }
	}
}
