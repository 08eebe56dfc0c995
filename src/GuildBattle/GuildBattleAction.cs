/*
 * Scene-switch task for the guild battle. If no GuildBattleManager exists yet, it loads the
 * GuildBattle scene additively behind the loading screen. It then calls LoadStart on that scene
 * and switches to it once the scene reports ready. OnUpdate steps the loading coroutine by hand.
 */
using System.Collections;
using UnityEngine.SceneManagement;

namespace GuildBattle
{
	using Nordatro;

	public class GuildBattleAction : SceneActionTask
	{
		IEnumerator loadStart;

		#region Enumeration

		protected override void OnExecute()
		{
			loadStart = LoadStart();
			// The first step runs at once, so when the manager already exists, LoadStart is called
			// inside OnExecute itself.
			loadStart.MoveNext();
		}

		protected override void OnUpdate()
		{
			if (loadStart != null)
			{
				if (loadStart.MoveNext())
					return;
				loadStart = null;
			}

			if (GuildBattleManager.Scene.IsReady)
				SwitchScene(GuildBattleManager.Scene);
		}

		#endregion Enumeration

		IEnumerator LoadStart()
		{
			if (!GuildBattleManager.HasInstance)
			{
				SceneFront.TryShowLoading(true);
				var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("GuildBattle", LoadSceneMode.Additive);
				while (!load.isDone)
					yield return null;
			}

			GuildBattleManager.Scene.LoadStart();
		}
	}
}
