/*
 * Two node-canvas tasks for the formation menu. The scene action starts loading and switches to
 * the scene once it reports ready. The condition passes only when a custom event whose text equals
 * its configured key arrives.
 */
using UnityEngine;
using Nordatro;
using AssetLoad;

namespace FormationMenuEngine
{
    [LegacyNodeCanvas.Category("SceneManager")]
    public class FormationMenuAction : SceneActionTask
    {
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<FormationMenuScene>.Instance.LoadStart();
        }

        protected override void OnUpdate()
        {
            if(SingletonMonoBehaviour<FormationMenuScene>.Instance.IsReady)
            {
                SwitchScene(SingletonMonoBehaviour<FormationMenuScene>.Instance); 
            }
        }
    }

    [LegacyNodeCanvas.Category("FormationMenu")]
    [LegacyNodeCanvas.Task.EventListener("OnCustomEvent")]
    public class FormationMenuCondition : LegacyNodeCanvas.ConditionTask
    {
        [SerializeField]
        public FormationMenuManager.SceneSendKey sendKey;

        protected override string info { get { return "[" + sendKey.ToString() + "]"; } }

        protected override bool OnCheck()
        {
            // Polling never passes, so the condition can succeed only through OnCustomEvent.
            return false;
        }

        public void OnCustomEvent(string receivedEvent)
        {
            // Matches by enum name, so the event string must be exactly "Standby" or "Menu".
            if (receivedEvent == sendKey.ToString())
            {
                YieldReturn(true);
            }
        }
    }
}
