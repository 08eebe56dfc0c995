/*
 * Click handler that sends the Top event to the status scene manager, returning to the status top
 * screen.
 */
using Nordatro;
using UnityEngine;

namespace StatusEngine
{
    public class TitleBackButton : MonoBehaviour
    {
        /// <summary>
        /// ステータストップへ戻る
        /// </summary>
        private void OnClick()
        {
            Nordatro.SingletonMonoBehaviour<StatusSceneManager>.Instance.SendEvent(StatusSceneManager.SceneSendKey.Top);
        }
    }
}
