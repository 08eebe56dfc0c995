// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): FSMOwner, the same component as NodeCanvas.StateMachines.FSMOwner.
namespace LegacyNodeCanvas.StateMachines
{
	public class FSMOwner : NodeCanvas.StateMachines.FSMOwner { }
}
