// Replacement for the NodeCanvas plug-in: FSMConnection, a transition between two states, taken when its condition holds (or, without one, when the state has finished).
using NodeCanvas.Framework;

namespace NodeCanvas.StateMachines
{
	public class FSMConnection : Connection
	{
		public NodeCanvas.Framework.ConditionTask condition { get; set; }
	}
}
