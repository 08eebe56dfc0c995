// Replacement for the NodeCanvas plug-in (the copy renamed LegacyNodeCanvas): Status.
namespace LegacyNodeCanvas
{
	public enum Status { Failure, Success, Running, Resting, Error }
}
