/*
 * Abstract base that files result-flow condition tasks under one node category.
 */
using LegacyNodeCanvas;

namespace BattleEngine
{
	[Category("BattleEngine/Result")]
	public abstract class ResultConditionTask : ConditionTask
	{
		protected ResultConditionTask () {}
	}
}
