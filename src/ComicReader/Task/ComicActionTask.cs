using NodeCanvas.Framework;

namespace ComicReader.Task
{

/// <summary>コミックアクションの基礎タスク</summary>
[ParadoxNotion.Design.Category("Maken/ComicReader")]
public abstract class ComicActionTask : ActionTask
{
}
}
