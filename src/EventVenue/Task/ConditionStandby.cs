/*
 * Condition that is true only when the state machine is not in Standby and the scene is neither
 * enabled nor loading.
 */
using Nordatro;

namespace EventVenue.Task
{
    using NodeCanvas.Framework;
    using ParadoxNotion.Design;

    /// <summary>
    /// 待機中？.
    /// </summary>
    [Category("Maken/EventVenue")]
    public class ConditionStandby : ConditionTask
    {
        protected override string info
        {
            get { return "Active？"; }
        }

        /// <summary>
        /// For example, outside Standby with IsEnable false and IsLoad false it returns true;
        /// setting either flag makes it false.
        /// </summary>
        protected override bool OnCheck()
        {
            // 待機時にはfalse.
            if (EventVenueManager.State.IsStandby)
            {
                return false;
            }

            //  それ以外（読み込みを以外は）のときにはtrue.
            return !(EventVenueManager.Scene.IsEnable ||
                     EventVenueManager.Scene.IsLoad);
        }
    }
}
