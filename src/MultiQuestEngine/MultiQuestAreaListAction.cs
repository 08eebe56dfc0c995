/*
 * Node-graph action that shows the multi-quest area list. It clears the current selection, shows
 * the area list and hides the advent list, then rebuilds the area list. Finally it turns the
 * header on and sets its tips text through the global UI manager's TryAction.
 */
using LegacyNodeCanvas;
using Nordatro;
using Global.UI;

namespace MultiQuestEngine
{
	[Category("MultiQuest")]
	public class MultiQuestAreaListAction : ActionTask
	{
		protected override void OnExecute()
		{
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.Select.Reset();
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.AreaListUI.SetActive(true);
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.AdventListUI.SetActive(false);
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.AreaListUI.Clear();
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.AreaListUI.Setup();
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.GeneralUI.HeaderEnable(true);

			SingletonMonoBehaviour<Global.UI.Manager>.TryAction(manager =>
			{
				manager.HeaderText.SetTips(Nordatro.Data.HeaderTips.MultiEventSelect);
			});
		}

		/// <summary>
		/// Update and stop are empty, so this action never calls EndAction itself.
		/// </summary>
		protected override void OnUpdate()
		{
		}

		protected override void OnStop()
		{
		}
	}
}
