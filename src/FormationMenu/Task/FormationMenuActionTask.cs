/*
 * A common base that places the formation menu actions under one editor category.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace FormationMenu.Task
{
	[Category("Maken/FormationMenu")]
	public abstract class FormationMenuActionTask : ActionTask
	{
	}
}
