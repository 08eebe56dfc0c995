/*
 * Singleton root of the event quest scene, exposing its canvases, tween helper, data, assets and
 * state machine through static properties. Loading is tracked by flags: LoadStart sets isLoad and
 * clears isReady, LoadFinish sets isReady, and disabling clears both, so a later load must start
 * over. SceneBack maps the current state to one step back.
 */
using UnityEngine;
using EventQuestEngine.UI;

namespace EventQuestEngine
{
	/// <summary>
	/// EventQuestシーン
	/// </summary>
	public class EventQuestScene : Nordatro.SingletonMonoBehaviour<EventQuestScene>, Nordatro.ISceneRootEnable
	{
		/// <summary>
		/// Values handed in by the screen that opens the event quest (EventVenue); static, so they
		/// outlive the scene object, like WarRoomManager.Page.
		/// </summary>
		public static PageData Page = new PageData();

		[SerializeField]
		private UICanvas uiCanvas = null;
		public static UI.UICanvas UI {
			get {
				return Instance.uiCanvas;
			}
		}
		[SerializeField]
		private FrontCanvas frontCanvas = null;
		public static UI.FrontCanvas Front {
			get {
				return Instance.frontCanvas;
			}
		}
		[SerializeField]
		private SelectTween selectTween = null;
		public static UI.SelectTween Select {
			get {
				return Instance.selectTween;
			}
		}
		/// <summary>
		/// The data and asset holders are created with each scene instance, unlike the static Page.
		/// </summary>
		private EventQuestData eventQuestData = new EventQuestData();
		public static EventQuestData Data {
			get {
				return Instance.eventQuestData;
			}
		}
		private EventQuestAsset eventQuestAsset = new EventQuestAsset();
		public static EventQuestAsset Asset {
			get {
				return Instance.eventQuestAsset;
			}
		}
		[SerializeField]
		private EventQuestState state = null;
		public static EventQuestState State {
			get {
				return Instance.state;
			}
		}
		/// <summary>
		/// These flags are serialized, so they show in the inspector and can be set there.
		/// </summary>
		[SerializeField]
		private bool isLoad;
		public bool IsLoad {
			get {
				return isLoad;
			}
		}
		[SerializeField]
		private bool isReady;
		public bool IsReady {
			get {
				return isReady;
			}
		}
		[SerializeField]
		private bool isEnable;
		public bool IsEnable {
			get {
				return isEnable;
			}
		}

		/// <summary>ロードを開始</summary>
		public void LoadStart(){
			isLoad = true;
			isReady = false;
		}

		/// <summary>ロード終了　アセットコントローラ側で呼ばれる</summary>
		public void LoadFinish(){
			isReady = true;
		}

		/// <summary>
		/// 有効
		/// </summary>
		public void SetEnable(bool value){
			isEnable = value;
			// Disabling clears both load flags so IsReady cannot stay true from an earlier load.
			if(!value){
				isLoad = false;
				isReady = false;
			}
		}

		/// <summary>
		/// Scene機能
		/// </summary>
		public void SceneBack(){
			// Checked in order, and the first match returns. The area list goes home to quest
			// select, the advent or quest list goes to the dungeon list, and preparation goes to
			// the quest list; any other state does nothing.
			if(state.IsAreaList){
				HomeEngine.HomeScene.PageType = HomeEngine.HomeScene.Type.QuestSelect;
				Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Home);
				return;
			}
			if(state.IsAdventList || state.IsQuestList){
				state.SendEvent(Task.StateEventKey.DungeonList);
				return;
			}
			if(state.IsPreparation){
				state.SendEvent(Task.StateEventKey.QuestList);
				return;
			}
		}
	}
}
