/*
 * Shared base that groups the memo action tasks under one editor category.
 */
namespace Note.Task
{
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;

	[Category("Maken/Note")]
	public abstract class NoteActionTask : ActionTask {}
}
