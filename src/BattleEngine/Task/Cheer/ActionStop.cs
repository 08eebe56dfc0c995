/*
 * A forced-stop state: it clears the help entry once on entry, then idles until IsEnable is true
 * again and ends so the FSM can move on.
 */
using UnityEngine;

namespace BattleEngine.Task.Cheer
{
    /// <summary>
    /// チアリング - 中断。強制終了
    /// </summary>
    public class ActionStop : CheerActionTask
    {
        public ActionStop()
        {
        }

        protected override void OnExecute()
        {
            // 常設ヘルプ（確定）が表示された時だけに使われるため直接呼び出し
            BattleManager.UI.Root.Battle.Help.Entry.Clear();
        }

        protected override void OnUpdate()
        {
            if (state.IsEnable)
            {
                // 応援が再度有効になったら完了
                EndAction();
            }
        }
    }
}
