/*
 * Graph condition that stays false until an "OnCustomEvent" call carries the chosen key's name,
 * then yields true. It pairs with the keys in RepairSceneManager.SceneSendKey.
 */
using LegacyNodeCanvas;
using UnityEngine;
using ConditionTask = LegacyNodeCanvas.ConditionTask;

namespace RepairEngine
{
    //自作カスタムコンディションスクリプト
    //NodeCanvasのコンディションノードに表示される
	[Category("Repair")]
    [EventListener("OnCustomEvent")]
    public class RepairSceneCondition : ConditionTask
    {
        [SerializeField]
        public RepairSceneManager.SceneSendKey sendKey = RepairSceneManager.SceneSendKey.Standby;
       
        /// <summary>
        /// Node label, the key name in brackets.
        /// </summary>
        protected override string info
        {
            get { return "[" + sendKey.ToString() + "]"; }
        }

        /// <summary>
        /// Never passes on polling; only the event can complete it.
        /// </summary>
        protected override bool OnCheck()
        {
            return false;
        }
        public void OnCustomEvent(string receivedEvent)
        {
            // Matches by enum name, so renaming a SceneSendKey member changes which event string
            // fires it.
            if (receivedEvent == sendKey.ToString())
            {
                YieldReturn(true);
            }
        }
    }
}
