/*
 * Loading step of the guild battle state machine. It shows the loading screen, marks the scene
 * ready one frame later, and ends once the scene is enabled. The loading screen is hidden when the
 * action stops.
 */
using System.Collections;
using NodeCanvas.Framework;

namespace GuildBattle.Task
{
	using Global;
	using Global.UI;
	using Nordatro;
	using Asset;
	using Model;

	public class ActionLoad : GuildBattleActionTask
	{
		protected override string info
		{ get { return "Load"; } }

		IEnumerator enumerator;

		protected override void OnExecute()
		{
			base.OnExecute();

			SceneFront.TryShowLoading(true);

			enumerator = Load();
		}

		protected override void OnUpdate()
		{
			if (enumerator != null)
			if (!enumerator.MoveNext())
				enumerator = null;

			// Ending waits on two things: the load coroutine must have finished, and the scene
			// must have been enabled elsewhere.
			if (enumerator == null && GuildBattleManager.Scene.IsEnable)
				EndAction();
		}

		protected override void OnStop()
		{
			SceneFront.TryShowLoading(false);
		}

		IEnumerator Load()
		{
			yield return null;
			GuildBattleManager.Scene.LoadFinish();
		}
	}
}
