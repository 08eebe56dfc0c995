/*
 * Condition that never passes through OnCheck and instead reports true through YieldReturn when a
 * custom event arrives whose name equals sendKey's enum name, e.g. the string "Show" for
 * SceneSendKey.Show.
 */
using LegacyNodeCanvas;
using UnityEngine;

namespace GuildDetailEngine
{
    [Task.EventListener("OnCustomEvent")]
    [Category("GuildDetail")]
    public class GuildDetailSceneCondition : ConditionTask
    {
        [SerializeField]
        public GuildDetailSceneManager.SceneSendKey sendKey;

        /// <summary>
        /// Label text such as "[Load]".
        /// </summary>
        protected override string info
        {
            get { return "[" + sendKey.ToString() + "]"; }
        }

        protected override bool OnCheck()
        {
            return false;
        }

        public void OnCustomEvent(string receivedEvent)
        {
            if (receivedEvent == sendKey.ToString())
            {
                YieldReturn(true);
            }
        }
    }
}
