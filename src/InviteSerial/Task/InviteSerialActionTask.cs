/*
 * Base class that files every invite-serial action under the "Maken/InviteSerial" category in the
 * NodeCanvas editor.
 */
using ParadoxNotion.Design;
using NodeCanvas.Framework;

namespace InviteSerial.Task
{
    [Category("Maken/InviteSerial")]
    public abstract class InviteSerialActionTask : ActionTask
    {
    }
}
