/*
 * Loads the world map and the user's areas with their banners at 30 FPS while the loading
 * indicator shows, then tells the scene that loading has finished.
 */
using System.Collections;
using Nordatro;
using UnityEngine;

namespace EventQuestEngine.Task
{
	public class ActionAreaLoad : EventQuestActionTask
	{
		protected override string info
		{
			get { return "AreaLoad"; }
		}
		private IEnumerator loadData;
		// 開始処理.
		protected override void OnExecute()
		{
			Setting.SetFPS(30);
			SceneFront.TryShowLoading(true);
			loadData = LoadData();
		}
		// 更新処理.
		protected override void OnUpdate()
		{
			// Once loading is done, the task keeps waiting on later updates until the scene
			// reports IsEnable, and only then ends.
			if (loadData == null)
			{
				var scene = SingletonMonoBehaviour<EventQuestScene>.Instance;
				if (scene.IsEnable) { EndAction(); }
			}
			else if (!loadData.MoveNext())
			{
				// LoadFinish runs once, on the update where the coroutine completes.
				loadData = null;
				SingletonMonoBehaviour<EventQuestScene>.Instance.LoadFinish();
			}
		}
		internal static IEnumerator LoadData()
		{
			// データ取得終了まで待つ
			var loadMap = EventQuestScene.UI.WorldMap.LoadMap();
			// The map load and the area API call start together. The map is waited for first, then
			// the API flag; only after both are the areas stored and their banners loaded.
			bool isApi = true;
			Model.UserArea[] userAreas = null;
			ApiCall.GetEventUserAreas(call => {
				userAreas = call.user_areas;
				isApi = false;
			});
			while (loadMap.MoveNext()) { yield return null; }
			while (isApi) { yield return null; }
			EventQuestScene.Data.SetUserAreas(userAreas);
			var load = EventQuestScene.Asset.LoadEventArea(userAreas);
			while (load.MoveNext()) { yield return null; }
		}
	}
}
