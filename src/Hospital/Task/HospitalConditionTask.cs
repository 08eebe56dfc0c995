/*
 * Abstract base for hospital conditions that only groups them under one category in the NodeCanvas
 * editor.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Hospital.Task
{
    [Category("Maken/Hospital")]
    public abstract class HospitalConditionTask : ConditionTask
    {
    }
}
