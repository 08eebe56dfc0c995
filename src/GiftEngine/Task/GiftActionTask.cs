/*
 * Common base that groups the gift actions under one category in the NodeCanvas editor.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Nordatro;

namespace GiftEngine.Task
{
    [Category("Nordatro/Gift")]
    public abstract class GiftActionTask : ActionTask
    {

    }
}
