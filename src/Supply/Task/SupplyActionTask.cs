/*
 * Common base that places every supply action task under one editor category.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Global.UI;

namespace Supply.Task
{
    [Category("Maken/Supply")]
    public abstract class SupplyActionTask : ActionTask
    {
    }
}
