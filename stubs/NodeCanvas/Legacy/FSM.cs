// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): FSM, the same state machine as NodeCanvas.StateMachines.FSM.
namespace LegacyNodeCanvas.StateMachines
{
	public class FSM : NodeCanvas.StateMachines.FSM { }
}
