/*
 * Condition that is true only when the quest state is not waiting and the quest scene is neither
 * enabled nor loading.
 */
namespace QuestEngine.Task
{
    /// <summary>
    /// 終了条件
    /// </summary>
    public class ConditionEnd : QuestConditionTask
    {
        protected override string info
        {
            get { return "Active？"; }
        }


        protected override bool OnCheck()
        {
            // While the state is waiting, the condition stays false whatever the scene flags are.
            if (state.IsWait)
            {
                return false;
            }
            
            return (!Nordatro.SingletonMonoBehaviour<QuestScene>.Instance.IsEnable
                 && !Nordatro.SingletonMonoBehaviour<QuestScene>.Instance.IsLoad);
        }
    }
}
