/*
 * Graph action for the result state: it sets the menu topic path to the result label on entry and
 * sets it back to the menu label on stop.
 */
using Nordatro;
using Nordatro.Data;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace GachaEngine.Task
{
    public class ActionResult : GachaActionTask
    {
        protected override string info
        {
            get
            {
                return "Result";
            }
        }
        protected override void OnExecute()
        {
            GachaScene.UIFront.Menu.SetTopicPath("製造リザルト");
        }
        protected override void OnStop()
        {
            GachaScene.UIFront.Menu.SetTopicPath("製造メニュー");
        }
    }
}
