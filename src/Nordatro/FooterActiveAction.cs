/*
 * Node-canvas action that passes the chosen footer menu and its lock flag to the UI manager's
 * footer button, then ends in the same call. The label shows the menu name and either Lock or
 * UnLock.
 */
using LegacyNodeCanvas;

namespace Nordatro
{
	[Name("★ FooterActiveButton")]
	public class FooterActiveAction : SceneActionTask
	{
		[UnityEngine.SerializeField]
		public Global.UI.FooterMenu menu;

		[UnityEngine.SerializeField]
		public bool isLock;

		protected override string info
		{
			get
			{
				return string.Format
				(
					"Footer [{0}, {1}]"
					, menu.ToString()
					, isLock ? "Lock" : "UnLock"
				)
				;
			}
		}

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<Global.UI.Manager>.TryAction
			(
				(manager) =>
				{
					manager.FooterButton.ActiveMenu
					(
						menu
						, isLock
					)
					;
				}
			)
			;
			EndAction();
		}
	}
}
