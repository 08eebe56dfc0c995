/*
 * NodeCanvas action that tells the UI manager's footer to activate the chosen menu with the given
 * lock state, then ends immediately; its label reads "Footer [menu, Lock]" or "Footer [menu,
 * UnLock]".
 */
using Global.UI;
using Nordatro;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace Nordatro.NC
{
    [Name("★ FooterActiveButton")]
    public class FooterActiveAction : SceneActionTask
    {
        [SerializeField]
        public FooterMenu menu;

        [SerializeField]
        public bool isLock;

        protected override string info
        {
            get
            {
                return string.Format("Footer [{0}, {1}]", menu.ToString(), isLock ? "Lock" : "UnLock");
            }
        }
        protected override void OnExecute()
        {
            SingletonMonoBehaviour<Manager>.TryAction((manager) => manager.FooterButton.ActiveMenu(menu, isLock));
            EndAction();
        }
    }
}
