/*
 * Empty base class that places shop conditions under the ShopEngine category.
 */
using LegacyNodeCanvas;

namespace ShopEngine.Task
{
	[Category("ShopEngine")]
	public abstract class ShopConditionTask : ConditionTask
	{

	}
}
