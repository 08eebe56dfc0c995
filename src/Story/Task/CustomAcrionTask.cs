/*
 * Shared base for the story actions, placing them all in one editor category.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Story.Task
{
    [Category("Maken/Story")]
    public abstract class CustomAcrionTask : ActionTask
    {
    }
}
