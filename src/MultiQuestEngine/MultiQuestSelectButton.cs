/*
 * Handles a quest-type choice. It stores the serialized type on the scene manager, then a creator
 * goes to AreaLoad and a joiner goes to Ready.
 */
using UnityEngine;

namespace MultiQuestEngine
{
	/// <summary>
	/// マルチクエストの選択肢ボタン.
	/// </summary>
	public class MultiQuestSelectButton : MonoBehaviour
	{
		/// <summary>
		/// クエストの種類.
		/// </summary>
		[SerializeField]
		private MultiQuestSceneManager.SelectQuestType questType;

		/// <summary>
		/// クエストの種類を設定する.
		/// </summary>
		public void SelectQuestType () {
			Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.TryAction (delegate (MultiQuestSceneManager manager) {
				// The type is stored before the event is sent, so the next state can already read
				// it.
				manager.selectedQuestType = this.questType;

				switch (manager.sceneType) {
					// 作成の場合はエリアリスト画面へ.
					case MultiQuestSceneManager.SelectSceneType.Create:
						manager.SendEvent (MultiQuestSceneManager.SceneSendKey.AreaLoad);
						break;
					// 参加の場合は準備画面へ.
					case MultiQuestSceneManager.SelectSceneType.Join:
						manager.SendEvent (MultiQuestSceneManager.SceneSendKey.Ready);
						break;
				}
			});
		}
	}
}
