/*
 * Node-graph action that loads the multi-quest areas. Execute clears the quest list, shows loading
 * and creates LoadData, which Update steps once per call. LoadData waits for the area API, stores
 * the areas, loads their assets, marks the scene loaded and swaps the world map for the event
 * background. Once loading is done, each update sends AreaList to the scene manager while the
 * scene reports IsEnable.
 */
using System.Collections;
using LegacyNodeCanvas;
using Nordatro;
using Model;

namespace MultiQuestEngine
{
	[Category("MultiQuest")]
	public class MultiQuestAreaLoadAction : ActionTask
	{
		private IEnumerator loadData;

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.QuestListUI.Clear();
			SceneFront.TryShowLoading(true);
			loadData = LoadData();
		}

		protected override void OnUpdate()
		{
			if (loadData == null)
			{
				if (SingletonMonoBehaviour<MultiQuestScene>.Instance.IsEnable)
				{
					SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.AreaList);
				}
			}
			else if (!loadData.MoveNext())
				loadData = null;
		}

		protected override void OnStop()
		{

		}

		private IEnumerator LoadData()
		{
			UserArea[] userAreas = null;
			// A separate flag marks the end of the call, so a null user_areas still ends the wait.
			bool isApi = true;
			ApiCall.GetMultiUserAreas(call =>
			{
				userAreas = call.user_areas;
				isApi = false;
			});
			while(isApi) yield return null;

			MultiQuestSceneManager.Data.SetUserAreas(userAreas);

			IEnumerator load = MultiQuestSceneManager.Asset.LoadEventArea(userAreas);
			while (load.MoveNext())
			{
				yield return null;
			}

			SingletonMonoBehaviour<MultiQuestScene>.Instance.LoadFinish();
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.WorldMap.SetActive(false);
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.WorldMap.SetBlur(false);
			SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.EventBG.SetActive(true);
		}
	}
}
