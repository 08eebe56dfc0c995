/*
 * Singleton that holds the note screen's state machine, scene, canvases, data and assets. Its
 * static properties let other code reach these through the single instance.
 */
using Nordatro;
using Note.UI;

namespace Note
{
	public class NoteManager : SingletonMonoBehaviour<NoteManager>
	{
		[UnityEngine.SerializeField] private NoteFSM state = default;
		[UnityEngine.SerializeField] private NoteScene scene = default;
		[UnityEngine.SerializeField] private UICanvas uiCanvas = default;
		[UnityEngine.SerializeField] private UIFront uiFront = default;
		/// <summary>
		/// data and asset are created with the manager, while the other fields are assigned in the
		/// inspector.
		/// </summary>
		private NoteData data = new NoteData();
		private NoteAsset asset = new NoteAsset();

		/// <summary>
		/// Each static accessor goes through Instance, so it needs the singleton to exist before it
		/// is used.
		/// </summary>
		public static NoteData Data { get { return Instance.data; } }
		public static NoteAsset Asset { get { return Instance.asset; } }

		public static NoteFSM State { get { return Instance.state; } }
		public static NoteScene Scene { get { return Instance.scene; } }
		public static UICanvas Base { get { return Instance.uiCanvas; } }
		public static UIFront Front { get { return Instance.uiFront; } }
	}
}
