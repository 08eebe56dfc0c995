// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): ConditionalConnection, a link guarded by a condition.
namespace LegacyNodeCanvas
{
	public class ConditionalConnection : NodeCanvas.Framework.Connection
	{
		public ConditionTask condition { get; set; }
	}
}
