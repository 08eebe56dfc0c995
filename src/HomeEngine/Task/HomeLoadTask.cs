/*
 * An empty abstract base that puts the load actions under their own editor category and adds no
 * behavior to ActionTask.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace HomeEngine.Task
{
    [Category("Maken/Home/Load")]
    public abstract class HomeLoadTask : ActionTask
    {
    }
}
