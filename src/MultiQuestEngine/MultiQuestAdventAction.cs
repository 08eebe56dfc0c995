/*
 * Node-graph action for the advent screen; only the Setup type does work here. On Setup it raises
 * the frame rate to 30 and shows loading, then steps LoadSetup once per update until it finishes
 * and ends the action. Stopping lowers the rate to 20 and hides loading. LoadSetup waits for the
 * schedule API, loads the schedules' assets, then swaps the area list for a freshly filled advent
 * list.
 */
using System.Collections;
using LegacyNodeCanvas;
using Nordatro;
using Model;

namespace MultiQuestEngine
{
	[Category("MultiQuest")]
	public class MultiQuestAdventAction : ActionTask
	{
		public enum Type
		{
			Setup,
			List,
		}

		public Type type;
		private IEnumerator enumerator;

		protected override string info
		{
			get
			{
				// Reads as "AdventSetup" or "AdventList".
				return "Advent" + type;
			}
		}

		protected override void OnExecute()
		{
			if (type == Type.Setup)
			{
				Setting.SetFPS(30);
				SceneFront.TryShowLoading(true);
				enumerator = LoadSetup();
			}
		}

		protected override void OnUpdate()
		{
			if (type == Type.Setup)
			{
				if(enumerator != null)
				{
					if (!enumerator.MoveNext())
					{
						enumerator = null;
					}
				}
				if (enumerator == null)
				{
					EndAction();
				}
			}
		}

		protected override void OnStop()
		{
			if (type == Type.Setup)
			{
				Setting.SetFPS(20);
				SceneFront.TryShowLoading(false);
			}
		}

		private IEnumerator LoadSetup()
		{
			AdventScheduleList advents = null;
			ApiCall.GetMultiAdventSchedules(data => advents = data);
			// The wait ends only once the callback has delivered a non-null result.
			while (advents == null)
			{
				yield return null;
			}

			IEnumerator load = MultiQuestSceneManager.Asset.LoadAdventSchedule(advents.advent_schedules);
			// The nested load is stepped one frame at a time, so its work spreads across updates
			// like the outer enumerator.
			while (load.MoveNext())
			{
				yield return null;
			}

			var manager = SingletonMonoBehaviour<MultiQuestSceneManager>.Instance;

			manager.AreaListUI.SetActive(false);
			manager.AdventListUI.SetActive(true);
			manager.AdventListUI.Clear();
			manager.AdventListUI.Setup(advents.advent_schedules);
		}
	}
}
