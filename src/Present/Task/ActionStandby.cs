/*
 * Idle task: hides all scene UI and drops the loaded assets and bonus data, then ends as soon as
 * the scene is marked as loading. OnStop turns the canvas back on.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Present.Task
{
	public class ActionStandby : PresentActionTask
	{
		protected override string info { get { return "Standby"; } }

		protected override void OnExecute()
		{
			base.OnExecute();

			// 各UIはアニメーションの終了を待たずに閉じられるため、先に殺しておく
			PresentManager.UI.SetActive(false);
			PresentManager.UI.Menu.SetActive(false);
			PresentManager.UI.Stage.SetActive(false);
			PresentManager.UI.Bonus.SetActive(false);

			// Clear unloads the textures, so the next load fetches fresh ones for any new ids.
			PresentManager.Asset.Clear();
			PresentManager.Data.Clear();
		}

		protected override void OnUpdate()
		{
			if (PresentManager.Scene.IsLoad)
			{
				this.EndAction();
			}
		}

		protected override void OnStop()
		{
			PresentManager.UI.SetActive(true);
		}
	}
}
