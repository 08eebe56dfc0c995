/*
 * Holds the diamond shop's scene root and the scene-manager task that enters it. The purchase flow
 * itself runs in a PurchaseTask state machine. This scene exposes that task and its UI through
 * static accessors, plus an isEnable flag that the flow's wait and end states poll.
 * DiamondShopAction switches to the scene and ends once the scene reports it is disabled.
 */
using UnityEngine;
using LegacyNodeCanvas;
using NodeCanvas.Framework;
using Global;
using Nordatro;

namespace PurchaseEngine
{
	public class DiamondShopAction : SceneActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<DiamondShopScene>.Instance.LoadStart();
		}

		protected override void OnUpdate()
		{
			if(SingletonMonoBehaviour<DiamondShopScene>.Instance.IsReady) {
				SwitchScene(SingletonMonoBehaviour<DiamondShopScene>.Instance);
				// SwitchScene runs on every update while the scene is ready; the task ends on the
				// first update where the shop reports disabled, which PurchaseStoreCloseAction can
				// cause.
				if (!SingletonMonoBehaviour<DiamondShopScene>.Instance.IsEnable) {
					EndAction();
				}
			}
		}
	}

	public class DiamondShopScene : SingletonMonoBehaviour<DiamondShopScene>, ISceneRootEnable
	{
		[SerializeField] private bool isEnable = false;
		[Space(5f)]
		[SerializeField] private Camera shopCamera = null;
		[SerializeField] private PurchaseTask task = null;
		[SerializeField] private UserInterface userInterface = null;

		/// <summary>
		/// Static shortcuts to the singleton's fields, used by purchase actions that hold no
		/// reference to the scene.
		/// </summary>
		public static UserInterface UI{
			get{
				return SingletonMonoBehaviour<DiamondShopScene>.Instance.userInterface;
			}
		}

		public static PurchaseTask Task {
			get {
				return SingletonMonoBehaviour<DiamondShopScene>.Instance.task;
			}
		}

		public bool IsEnable {
			get {
				return isEnable;
			}
		}

		public bool IsReady {
			get {
				return true;
			}
		}

		public void LoadStart()
		{
		}

		/// <summary>
		/// Only records the flag; the camera and panels are toggled by the purchase state machine
		/// through CameraEnable and the UI accessor.
		/// </summary>
		public void SetEnable(bool value)
		{
			isEnable = value;
		}

		public void CameraEnable(bool value)
		{
			shopCamera.enabled = value;
		}
	}
}
