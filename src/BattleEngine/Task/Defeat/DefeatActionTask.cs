/*
 * Base type for the defeat tasks. On init it takes SceneState from the agent for its subclasses,
 * and it returns null so that no init error is reported.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace BattleEngine.Task.Defeat
{
	[Category("BattleEngine/Defeat")]
	public abstract class DefeatActionTask : ActionTask
	{
		protected SceneState state;

		protected override string OnInit ()
		{
			state = ownerSystem.agent.GetComponent<SceneState> ();
			return null;
		}

	}
}
