/*
 * Passes only when the state is not in standby and the scene is neither enabled nor loading; for
 * example, IsEnable false and IsLoad false give true.
 */
namespace CollectionEngine.Task
{
    /// <summary>
    /// アクティブの条件
    /// 非アクティブ かつ ロードされてない場合がよい
    /// </summary>
    public class StandbyCondition : CollectionConditionTask
    {
        protected override string info { get { return "Active？"; } }

        /// <summary>
        /// 条件を判定
        /// </summary>
        protected override bool OnCheck()
        {
            // 待機中はノードを進めない
            if (state.IsStandby)
            {
                return false;
            }
            return !(( CollectionScene.Instance.IsEnable ||
                       CollectionScene.Instance.IsLoad ));
        }
    }
}
