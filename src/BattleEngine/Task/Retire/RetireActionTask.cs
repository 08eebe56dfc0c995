/*
 * Abstract base that files retire-flow action tasks under one node category.
 */
using LegacyNodeCanvas;

namespace BattleEngine.Task.Retire
{
	[Category("BattleEngine/Retire")]
	public abstract class RetireActionTask : ActionTask
	{
		protected RetireActionTask () {}
	}
}
