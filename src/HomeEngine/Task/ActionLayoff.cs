/*
 * Restores the log to full size and starts the layoff through SetLayOff. The action then ends on
 * the first update where layoff has become null.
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
	public class ActionLayoff : HomeActionTask
	{
		protected override string info { get { return "Layoff"; } }
		protected override void OnExecute()
		{
			Manager.TryAction((Manager manager) => {
				manager.OneLineLog.SetReducedSize(false);
			});
			SetLayOff();
		}

		protected override void OnUpdate()
		{
			if (layoff == null)
			{
				EndAction();
			}
		}
	}
}
