/*
 * Lets an object hit by a raycast decide whether the tap effect changes.
 */
namespace Nordatro
{
	public interface ITapEffectChange
	{
		bool IsEffectChange(UnityEngine.RaycastHit hit);
	}
}
