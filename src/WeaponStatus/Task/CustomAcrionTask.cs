/*
 * Base class for the actions here. It only adds the WeaponStatus category.
 */
using LegacyNodeCanvas;

namespace WeaponStatus.Task
{
	[Category("WeaponStatus")]
	public abstract class CustomAcrionTask : ActionTask
	{
	}
}
