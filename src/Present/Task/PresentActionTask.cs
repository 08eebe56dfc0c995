/*
 * Base for the scene's action tasks, listed under one editor category; its OnExecute does nothing.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace Present.Task
{
	[Category("Maken/Present")]
	public abstract class PresentActionTask : ActionTask
	{
		protected override void OnExecute() { }
		protected virtual void OnBack() { }
	}
}
