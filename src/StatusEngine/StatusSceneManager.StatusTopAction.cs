/*
 * Action tasks for the status scene's state graph. Each task switches views on in OnExecute and
 * mostly switches them off in OnStop, working through the StatusMaker and StatusSceneManager
 * singletons. The standby task resets everything and sends Load once startFlag is set. The load
 * task then calls the API and polls CheckStatusTop. The top task shows the status screen and hides
 * the loading overlay that the load task showed.
 */
using UnityEngine;
using Nordatro;
using Global;
using Global.Data;

namespace StatusEngine
{
	[LegacyNodeCanvas.Category("Status")]
	public class BattleRecordAction : LegacyNodeCanvas.ActionTask
	{
		protected override void OnExecute()
		{
			// The status top is hidden on entry but not restored in OnStop; only the battle record
			// root is toggled back.
			SingletonMonoBehaviour<StatusMaker>.Instance.StatusTopEnable(false);
			SingletonMonoBehaviour<StatusSceneManager>.Instance.BattleRecord.RootActive(true);
		}
		protected override void OnUpdate()
		{
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<StatusSceneManager>.Instance.BattleRecord.RootActive(false);
		}
	}
	[LegacyNodeCanvas.Category("Status")]
	public class DeviceChangeIntroAction : LegacyNodeCanvas.ActionTask
	{
		protected override void OnExecute()
		{
			// The DeviceChange object is activated here and stays active after OnStop;
			// StatusStandbyAction deactivates it.
			SingletonMonoBehaviour<StatusMaker>.Instance.DeviceChange.gameObject.SetActive(true);
			SingletonMonoBehaviour<StatusMaker>.Instance.ReceiverEnable(true);
			SingletonMonoBehaviour<StatusMaker>.Instance.DeviceChange.IntroEnable(true);
		}
		protected override void OnUpdate()
		{
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<StatusMaker>.Instance.DeviceChange.IntroEnable(false);
		}
	}
	[LegacyNodeCanvas.Category("Status")]
	public class DeviceChangeResultAction : LegacyNodeCanvas.ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<StatusMaker>.Instance.DeviceChange.ResultEnable(true);
		}
		protected override void OnUpdate()
		{
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<StatusMaker>.Instance.DeviceChange.ResultEnable(false);
		}
	}
	[LegacyNodeCanvas.Category("Status")]
	public class StatusLoadAction : LegacyNodeCanvas.ActionTask
	{
		protected override void OnExecute()
		{
			Nordatro.SceneFront.TryShowLoading(true, true);
			// The loading overlay stays up until StatusTopAction hides it.
			SingletonMonoBehaviour<StatusMaker>.Instance.CallApi();
		}
		protected override void OnUpdate()
		{
			SingletonMonoBehaviour<StatusMaker>.Instance.CheckStatusTop();
		}
		protected override void OnStop()
		{
			// Reset on leaving so the flag starts false on the next load.
			SingletonMonoBehaviour<StatusMaker>.Instance.statusLoadedFlag = false;
		}
	}
	[LegacyNodeCanvas.Category("Status")]
	public class StatusStandbyAction : LegacyNodeCanvas.ActionTask
	{
		/// <summary>
		/// Holds OneLineLog's reduced-size state, captured in OnStop and restored on the next
		/// OnExecute. It is null before the first stop, so nothing is restored the first time.
		/// </summary>
		private bool? activeButton;

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<StatusSceneManager>.Instance.BattleRecord.RootActive(false);
			SingletonMonoBehaviour<StatusSceneManager>.Instance.BackButtonEnable(false);
			// Tears down every status, title and device-change view, so standby starts from a
			// blank scene whichever state it came from.
			SingletonMonoBehaviour<StatusSceneManager>.Instance.BattleRecord.DestroyObjects();
			SingletonMonoBehaviour<StatusMaker>.Instance.StatusTopEnable(false);
			SingletonMonoBehaviour<StatusMaker>.Instance.TitleTopEnable(false);
			SingletonMonoBehaviour<StatusMaker>.Instance.CameraReset();
			SingletonMonoBehaviour<StatusMaker>.Instance.TitleMaker.RepositionEnd = false;
			SingletonMonoBehaviour<StatusMaker>.Instance.TitleMaker.DestroyObjects();
			SingletonMonoBehaviour<StatusMaker>.Instance.CanvasGirlEnable(false);
			SingletonMonoBehaviour<StatusMaker>.Instance.CanvasBgEnable(false);
			SingletonMonoBehaviour<StatusMaker>.Instance.Status.BgEnable(false);
			SingletonMonoBehaviour<StatusMaker>.Instance.ReceiverEnable(false);
			SingletonMonoBehaviour<StatusMaker>.Instance.DeviceChange.gameObject.SetActive(false);
			SingletonMonoBehaviour<StatusMaker>.Instance.Status.ConfirmEnable(false);
			SingletonMonoBehaviour<StatusMaker>.Instance.Status.TextureDisable();
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
			{
				if (activeButton != null)
				{
					// Example: leaving standby captures false, StatusTopAction then sets true, and
					// returning to standby restores false.
					manager.OneLineLog.SetReducedSize(activeButton.Value);
					activeButton = null;
				}
			});
		}
		protected override void OnUpdate()
		{
			// Load is sent on every tick while this task runs and startFlag stays set.
			if (SingletonMonoBehaviour<StatusSceneManager>.Instance.startFlag)
			{
				SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.Load);
			}
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
			{
				activeButton = manager.OneLineLog.IsReducedSize;
			});
		}
	}
	[LegacyNodeCanvas.Category("Status")]
	public class StatusTopAction : LegacyNodeCanvas.ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<StatusSceneManager>.Instance.BackButtonEnable(true);
			SingletonMonoBehaviour<StatusMaker>.Instance.StatusTopEnable(true);
			SingletonMonoBehaviour<StatusMaker>.Instance.CanvasGirlEnable(true);
			// Title objects are destroyed on entry, so returning from the title views leaves none
			// behind.
			SingletonMonoBehaviour<StatusMaker>.Instance.TitleMaker.DestroyObjects();
			SingletonMonoBehaviour<StatusMaker>.Instance.Status.BgEnable(true);
			SingletonMonoBehaviour<StatusMaker>.Instance.SetupCamera();
			SingletonMonoBehaviour<StatusMaker>.Instance.ReceiverEnable(true);
			SingletonMonoBehaviour<StatusMaker>.Instance.SetupDeviceChange(false);
			Nordatro.SceneFront.TryShowLoading(false, true);
			// The scene back button is enabled only while this task runs; OnStop disables it
			// again.
			SingletonMonoBehaviour<Nordatro.SceneManager>.TryAction(scene =>
			{
				scene.BackButton.IsEnable = true;
			});
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
			{
				manager.OneLineLog.SetReducedSize(true);
			});
		}
		protected override void OnUpdate()
		{
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<Nordatro.SceneManager>.TryAction(scene =>
			{
				scene.BackButton.IsEnable = false;
			});
		}
	}
	[LegacyNodeCanvas.Category("Status")]
	public class TitleDataloadAction : LegacyNodeCanvas.ActionTask
	{
		protected override void OnExecute()
		{
			// TitleMakeStart runs before the status top and girl canvas are hidden. OnStop does
			// nothing, so those views stay hidden after this task ends.
			SingletonMonoBehaviour<StatusMaker>.Instance.TitleMakeStart();
			SingletonMonoBehaviour<StatusMaker>.Instance.StatusTopEnable(false);
			SingletonMonoBehaviour<StatusMaker>.Instance.CanvasGirlEnable(false);
		}
		protected override void OnUpdate()
		{
		}
		protected override void OnStop()
		{
		}
	}
	[LegacyNodeCanvas.Category("Status")]
	public class TitleTopAction : LegacyNodeCanvas.ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<StatusMaker>.Instance.TitleTopEnable(true);
		}
		protected override void OnUpdate()
		{
		}
		protected override void OnStop()
		{
			SingletonMonoBehaviour<StatusMaker>.Instance.TitleTopEnable(false);
		}
	}
}
