/*
 * Click handler for the create-room button. It records that the flow came from the room list, sets
 * the scene type to Create, and only then sends the AreaLoad event, so both values are already in
 * place when the event is raised.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace MultiQuestEngine
{
    /// <summary>
    /// 部屋作成へ向かうボタンに付けるスクリプト.
    /// </summary>
    public class MultiQuestCreateRoom : MonoBehaviour
    {
        /// <summary>
        /// マウスを押した時に呼び出される.
        /// </summary>
        void OnClick()
        {
            SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.GeneralUI.FromRoomList = true;

            SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.sceneType = MultiQuestSceneManager.SelectSceneType.Create;

            SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.SendEvent(MultiQuestSceneManager.SceneSendKey.AreaLoad);
        }
    }
}
