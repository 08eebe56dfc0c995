/*
 * A scene-wide singleton that owns one manager, one data and one asset object. It exposes them,
 * and the scene's canvases, through static accessors that go through Instance. Three serialized
 * flags track loading: LoadStart marks a load begun and not ready, and LoadFinish marks it ready.
 */
using UnityEngine;
using Nordatro;
using CollectionEngine.UI;
using CollectionEngine.Task;

namespace CollectionEngine
{
	public class CollectionScene : SingletonMonoBehaviour<CollectionScene>, ISceneRootEnable
	{
		[SerializeField] CollectionState state;
		[SerializeField] UICanvas uiCanvas;
		[SerializeField] DragCanvas dragCanvas;
		[SerializeField] ScrollCanvas scrollCanvas;
		[SerializeField] FrontCanvas frontCanvas;

		[Space(10.0f), SerializeField] bool isLoad;
		[SerializeField] bool isReady;
		[SerializeField] bool isEnable;

		CollectionManager manager = new CollectionManager();
		CollectionData data = new CollectionData();
		CollectionAsset asset = new CollectionAsset();

		//--- Access ---
		public static CollectionManager Manager { get { return Instance.manager; } }
		public static CollectionState State { get { return Instance.state; } }
		public static UICanvas UI { get { return Instance.uiCanvas; } }
		public static DragCanvas Drag { get { return Instance.dragCanvas; } }
		public static ScrollCanvas Scroll { get { return Instance.scrollCanvas; } }
		public static FrontCanvas Front { get { return Instance.frontCanvas; } }
		public static CollectionData Data { get { return Instance.data; } }
		public static CollectionAsset Asset { get { return Instance.asset; } }
		public bool IsLoad { get { return isLoad; } }
		public bool IsReady { get { return isReady; } }
		public bool IsEnable { get { return isEnable; } }

		/// <summary>
		/// isLoad stays true after LoadFinish; only SetEnable(false) clears it.
		/// </summary>
		public void LoadStart() { isLoad = true; isReady = false; }
		public void LoadFinish() { isReady = true; }
		public void SetEnable(bool value)
		{
			isEnable = value;
			// Disabling resets both loading flags, so the next enable starts from a fresh
			// LoadStart.
			if (!value) { isLoad = false; isReady = false; }
		}
	}
}
