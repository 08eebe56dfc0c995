/*
 * FSM idle action: hides the list and clears gift data and cached sprites, then ends once
 * GiftScene reports IsLoad, which GiftScene.LoadStart sets.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace GiftEngine.Task
{
    public class ActionsStandby : GiftActionTask
    {
        protected override string info
        {
            get
            {
                return "Standby";
            }
        }

        protected override void OnExecute()
        {
            GiftManager.List.SetActive(false);
            GiftManager.Data.ClearData();
            GiftManager.Asset.ClearAsset();
        }

        protected override void OnUpdate()
        {
            if (GiftManager.Scene.IsLoad)
            {
                EndAction();
            }
        }
    }
}
