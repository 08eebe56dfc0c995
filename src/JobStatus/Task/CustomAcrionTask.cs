namespace JobStatus.Task
{
    using ParadoxNotion.Design;
    using NodeCanvas.Framework;

    /// <summary>
    /// ステータス画面用アクション.
    /// </summary>
    [Category("Maken/JobStatus")]
    public abstract class CustomAcrionTask : ActionTask
    {
    }
}
