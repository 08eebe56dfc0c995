/*
 * Moves the home canvas to the home top, restores the one-line log to full size and shows the pub
 * area in the header; stopping this action shrinks the log again.
 */
using HomeEngine.UI;
using JalsarixUtil;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Menu;
using Global.UI;

namespace HomeEngine.Task
{
	public class ActionHomeTop : HomeActionTask
	{
		protected override string info { get { return "HomeTop"; } }
		protected override void OnExecute()
		{
			HomeScene.Canvas.MoveHome();
			//必ず元に戻す
			Manager.TryAction((Manager manager) => {
				manager.OneLineLog.SetReducedSize(false);
				// 勤務先の表示
				manager.HeaderText.ShowPubArea();
			});
		}
		protected override void OnStop()
		{
			Manager.TryAction((Manager manager) => {
				manager.OneLineLog.SetReducedSize(true);
			});
		}
	}
}
