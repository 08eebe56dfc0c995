/*
 * Shared base that groups the memo condition tasks under one editor category.
 */
namespace Note.Task
{
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;

	[Category("Maken/Note")]
	public abstract class NoteConditionTask : ConditionTask {}
}
