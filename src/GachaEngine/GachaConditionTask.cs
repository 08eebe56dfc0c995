/*
 * Base condition that caches the agent's GachaState, plus a condition that is true once the gacha
 * FSM has left Wait and the gacha scene is neither enabled nor loading.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;

namespace GachaEngine
{
	[Category("Maken/Gacha")]
	public abstract class GachaConditionTask : ConditionTask
	{
		protected GachaState state;

		protected GachaConditionTask()
		{
			;
		}

		protected override string OnInit()
		{
			state = ownerSystem.agent.GetComponent<GachaState>();
			return null;
		}
	}

	public class GachaEndCondition : GachaConditionTask
	{
		protected override string info { get { return "Active？"; } }

		protected override bool OnCheck()
		{
			if (state.IsWait) {
				return false;
			}

			return !(SingletonMonoBehaviour<GachaScene>.Instance.IsEnable || SingletonMonoBehaviour<GachaScene>.Instance.IsLoad);
		}
	}
}
