/*
 * NodeCanvas action that switches the UI manager's header to the chosen label and ends at once;
 * its task label shows the label's name.
 */
using Global.UI;
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Nordatro.NC
{
    [Name("★ HeaderTitleSet")]
    public class HeaderTitleAction : SceneActionTask
    {
        public HeaderLabel label;

        protected override string info
        {
            get
            {
                return "HeaderLabel [" + label.ToString() + "]";
            }
        }
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<Manager>.TryAction(manager => manager.HeaderButton.ActiveLabel(label));
            EndAction();
        }
    }
}
