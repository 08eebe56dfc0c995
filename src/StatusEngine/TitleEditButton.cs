/*
 * Click handler that asks the status scene manager, through TryAction, to fire TitleLoad and begin
 * showing the title list.
 */
using Nordatro;
using UnityEngine;

namespace StatusEngine
{
    public class TitleEditButton : MonoBehaviour
    {
        /// <summary>
        /// タイトルを編集する押下
        /// </summary>
        private void OnClick()
        {
            Nordatro.SingletonMonoBehaviour<StatusSceneManager>.TryAction(life =>//titleを表示させるイベントを発火
            {
                life.SendEvent(StatusSceneManager.SceneSendKey.TitleLoad);
            });
        }
    }
}
