/*
 * Header bar that shows the current path text. It passes the back button on to the action
 * registered last, which FormationActionTask.OnExecute sets for each task it starts.
 */
using Nordatro;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Formation.UI
{
    public class FrontMenu : MonoBehaviour
    {
        #region member

        [SerializeField]
        private Text pathName;

        /// <summary>
        /// Starts as a no-op, so a back press before any task registers does nothing.
        /// </summary>
        private Action onBack= () => { };

        #endregion member

        #region public method

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public void SetPath(string text)
        {
            pathName.text = text;
        }

        /// <summary>
        /// このスクリプト独自の戻る
        /// </summary>
        /// <param name="action"></param>
        public void SetBackAction(Action action)
        {
            // Replaces the earlier action. A null action makes OnBack do nothing, thanks to the ?.
            // call.
            onBack = action;
        }

        /// <summary>
        /// バックボタン用
        /// </summary>
        public void OnBack()
        {
            onBack?.Invoke();
        }

        #endregion public method
    }
}
