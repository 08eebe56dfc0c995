/*
 * Hosts the advent scroll view. Setup clears any earlier view, clones a fresh one under the drag
 * area and points the drag component at its UIScrollView. It then calls Init to size the view
 * before filling it with schedules. SwitchEventList sends the AreaLoad event to the scene state.
 */
using EventQuestEngine.UI;
using Nordatro;
using UnityEngine;

namespace MultiQuestEngine
{
	public class MultiAdventList : MonoBehaviour
	{
		[SerializeField]
		private Prefab scrollViewPrefab;

		[SerializeField]
		private UIDragScrollView drag = null;

		[SerializeField]
		private AdventScrollView scroll = null;


		/// <summary>
		/// 表示設定
		/// </summary>
		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}


		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup(Model.AdventSchedule[] schedules)
		{
			this.Clear();

			var go = this.scrollViewPrefab.CloneAsChildren(this.drag.transform, CloneMode.FollowParent);
			this.scroll = go.GetComponent<AdventScrollView>();
			this.drag.scrollView = this.scroll.ScrollView;
			this.scroll.Init();

			this.scroll.Setup(schedules);

		}


		/// <summary>
		/// クリア
		/// </summary>
		public void Clear()
		{
			// Unity's Destroy is deferred to the end of the frame, so during Setup the old view
			// can briefly sit beside the new one.
			if (this.scroll != null) Object.Destroy(this.scroll.gameObject);

			this.drag.scrollView = null;
		}

		public void SwitchEventList()
		{
			MultiQuestSceneManager.State.SendEvent(MultiQuestSceneManager.SceneSendKey.AreaLoad);

		}

	}

}
