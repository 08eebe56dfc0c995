using LegacyNodeCanvas;

namespace BattleEngine.Task.TimeLimit
{
    /// <summary>
    /// TimeLimit用のアクションタスク基底クラス
    /// </summary>
    [Category("BattleEngine/TimeLimit")]
    public abstract class TimeLimitActionTask : ActionTask
    {

    }
}
