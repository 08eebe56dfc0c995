using Nordatro;
using Menu;
using UnityEngine;

namespace MultiQuestEngine
{
	/// <summary>
	/// マルチクエストシーンマネージャー.
	/// </summary>
	public class MultiQuestSceneManager : SceneManager<MultiQuestSceneManager>
	{
		/// <summary>
		/// シーンの種類.
		/// </summary>
		public enum SelectSceneType
		{
			/// <summary>
			/// IsCreate and the ready screen's button layout both branch on this value.
			/// </summary>
			Create,
			Join,
		}
	
		/// <summary>
		/// クエストの種類.
		/// </summary>
		public enum SelectQuestType {
			Random,
			Friend
		}

		/// <summary>
		/// 招待受諾タイプ.
		/// </summary>
		public enum SelectRecruitType {
			/// <summary>
			/// MultiQuestReadyUI keeps this in step with the string stored in
			/// GameData.MultiSelectType.
			/// </summary>
			Normal,
			Higher
		}

		/// <summary>
		/// FSMの遷移条件のキー.
		/// </summary>
		public enum SceneSendKey
		{
			/// <summary>
			/// 待機中.
			/// </summary>
			Standby,
			/// <summary>
			/// ロード(エリアリスト).
			/// </summary>
			AreaLoad,
			/// <summary>
			/// エリアリスト.
			/// </summary>
			AreaList,
			/// <summary>
			/// 集合待機.
			/// </summary>
			Ready,
			/// <summary>
			/// 番号決定.
			/// </summary>
			Numbers,
			/// <summary>
			/// 参加者募集中.
			/// </summary>
			Matching,
			/// <summary>
			/// 選択.
			/// </summary>
			Select,
			/// <summary>
			/// エリア解放確認.
			/// </summary>
			UnlockConfirm,
			/// <summary>
			/// エリア解放キャンセル.
			/// </summary>
			UnlockCancel,
			/// <summary>
			/// エリア解放決定.
			/// </summary>
			UnlockSubmit,
			/// <summary>
			/// エリアリセット.
			/// </summary>
			AreaReset,
			/// <summary>
			/// ロード(クエストリスト).
			/// </summary>
			QuestLoad,
			/// <summary>
			/// クエスト初期化.
			/// </summary>
			QuestSetup,
			/// <summary>
			/// クエストリスト.
			/// </summary>
			QuestList,
			/// <summary>
			/// 部屋リスト.
			/// </summary>
			RoomList,
			/// <summary>
			/// バトルロード.
			/// </summary>
			BattleLoad,
			/// <summary>
			/// 冒険クエストのリスト.
			/// </summary>
			AdventList
		}

		/// <summary>
		/// ジェネラルUI.
		/// </summary>
		[SerializeField]
		private MultiQuestGeneralUI generalUI;
		/// <summary>
		/// 選択UI.
		/// </summary>
		[SerializeField]
		private MultiQuestSelectUI selectUI;
		/// <summary>
		/// 一覧UI.
		/// </summary>
		[SerializeField]
		private MultiQuestListUI listUI;
		/// <summary>
		/// 準備UI.
		/// </summary>
		[SerializeField]
		private MultiQuestReadyUI readyUI;
		/// <summary>
		/// マッチングUI.
		/// </summary>
		[SerializeField]
		private MultiQuestMatchingUI matchingUI;
		/// <summary>
		/// ナンバーUI.
		/// </summary>
		[SerializeField]
		private MultiQuestNumbersUI numbersUI;
		/// <summary>
		/// エリアリストUI.
		/// </summary>
		[SerializeField]
		private MultiAreaList areaListUI;
		/// <summary>
		/// 冒険エリアリストUI.
		/// </summary>
		[SerializeField]
		private MultiAdventList adventListUI;
		/// <summary>
		/// 冒険クエストリストUI.
		/// </summary>
		[SerializeField]
		private QuestList questListUI;
		/// <summary>
		/// 部屋リストUI.
		/// </summary>
		[SerializeField]
		private RoomListUI roomListUI;
		/// <summary>
		/// ワールドマップ.
		/// </summary>
		[SerializeField]
		private QuestEngine.UI.WorldMap worldMap;
		/// <summary>
		/// Receiver.
		/// </summary>
		[SerializeField]
		private Receiver receiver;
		/// <summary>
		/// イベントの背景 .
		/// </summary>
		[SerializeField]
		private EventQuestEngine.UI.EventBG eventBg;
		/// <summary>
		/// イベントのSelectTween.
		/// </summary>
		[SerializeField]
		private EventQuestEngine.UI.SelectTween selectTween;
		/// <summary>
		/// フロントカメラ.
		/// </summary>
		[SerializeField]
		private GameObject frontCamera;
		/// <summary>
		/// FSM.
		/// </summary>
		[SerializeField]
		private MultiQuestState state;
		/// <summary>
		/// シーンタイプ.
		/// </summary>
		public SelectSceneType sceneType;
		/// <summary>
		/// 選択したクエストの種類.
		/// </summary>
		public SelectQuestType selectedQuestType;
		/// <summary>
		/// 選択した募集タイプ.
		/// </summary>
		public SelectRecruitType selectRecruitType;

		/// <summary>
		/// マルチクエスト時のデータ.
		/// </summary>
		private MultiQuestData multiQuestData = new MultiQuestData ();
		/// <summary>
		/// マルチクエスト時のアセット.
		/// </summary>
		private MultiQuestAsset multiQuestAsset = new MultiQuestAsset ();
		/// <summary>
		/// 友達解禁かどうか.
		/// trueの場合カウントダウンのみです.
		/// </summary>
		private static bool isFriend = false;

		/// <summary>
		/// フロントカメラのアクティブフラグ.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void FrontCameraEnable (bool value) {
			// Shows or hides the front camera object as a whole.
			this.frontCamera.SetActive (value);
		}

		/// <summary>
		/// イベントの背景を取得する.
		/// </summary>
		/// <value>The event bg.</value>
		public EventQuestEngine.UI.EventBG EventBG {
			get {
				return this.eventBg;
			}
		}

		/// <summary>
		/// イベントのSelectTweenを取得する.
		/// </summary>
		/// <value>The select.</value>
		public EventQuestEngine.UI.SelectTween Select {
			get {
				return this.selectTween;
			}
		}

		/// <summary>
		/// ワールドマップを取得する.
		/// </summary>
		/// <value>The world map.</value>
		public QuestEngine.UI.WorldMap WorldMap {
			get {
				return this.worldMap;
			}
		}

		/// <summary>
		/// REceiverを取得する.
		/// </summary>
		/// <value>The receiver.</value>
		public Receiver Receiver {
			get {
				return this.receiver;
			}
		}

		/// <summary>
		/// マルチクエストのデータを取得する.
		/// </summary>
		/// <value>The data.</value>
		public static MultiQuestData Data {
			get {
				// These static accessors go through the singleton instance, so they must not be
				// used before the manager exists or after it is destroyed.
				return SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.multiQuestData;
			}
		}

		/// <summary>
		/// マルチクエストのアセットを取得する.
		/// </summary>
		/// <value>The asset.</value>
		public static MultiQuestAsset Asset {
			get {
				return SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.multiQuestAsset;
			}
		}

		/// <summary>
		/// マルチクエストのFSMを取得する.
		/// </summary>
		/// <value>The state.</value>
		public static MultiQuestState State {
			get {
				// State transitions are sent by enum name, and the FSM's event names must match
				// SceneSendKey members exactly.
				return SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.state;
			}
		}

		/// <summary>
		/// 作成かどうか.
		/// </summary>
		/// <value><c>true</c> if is create; otherwise, <c>false</c>.</value>
		public bool IsCreate {
			get {
				return this.sceneType == SelectSceneType.Create;
			}
		}

		/// <summary>
		/// 友達解禁かどうか.
		/// </summary>
		/// <value><c>true</c> if is friend; otherwise, <c>false</c>.</value>
		public static bool IsFriend {
			get {
				// Static, so the flag outlives this manager instance and carries over into the
				// next scene load until it is set again.
				return isFriend;
			}
			set {
				isFriend = value;
			}
		}

		/// <summary>
		/// ジェネラルUIを取得する.
		/// </summary>
		/// <value>The general UI.</value>
		public MultiQuestGeneralUI GeneralUI {
			get {
				return this.generalUI;
			}
			set {
				this.generalUI = value;
			}
		}

		/// <summary>
		/// 冒険クエストリストUIを取得する.
		/// </summary>
		/// <value>The quest list UI.</value>
		public QuestList QuestListUI {
			get {
				return this.questListUI;
			}
			set {
				this.questListUI = value;
			}
		}

		/// <summary>
		/// 部屋リストUIを取得する.
		/// </summary>
		/// <value>The room list UI.</value>
		public RoomListUI RoomListUI {
			get {
				return this.roomListUI;
			}
			set {
				this.roomListUI = value;
			}
		}

		/// <summary>
		/// 選択UIを取得する.
		/// </summary>
		/// <value>The select UI.</value>
		public MultiQuestSelectUI SelectUI {
			get {
				return this.selectUI;
			}
			set {
				this.selectUI = value;
			}
		}

		/// <summary>
		/// エリアリストUIを取得する.
		/// </summary>
		/// <value>The area list UI.</value>
		public MultiAreaList AreaListUI {
			get {
				return this.areaListUI;
			}
			set {
				this.areaListUI = value;
			}
		}

		/// <summary>
		/// 冒険エリアリストUIを取得する.
		/// </summary>
		/// <value>The advent area list UI.</value>
		public MultiAdventList AdventListUI {
			get {
				return this.adventListUI;
			}
			set {
				this.adventListUI = value;
			}
		}

		/// <summary>
		/// マッチングUIを取得する.
		/// </summary>
		/// <value>The matching UI.</value>
		public MultiQuestMatchingUI MatchingUI {
			get {
				return this.matchingUI;
			}
			set {
				this.matchingUI = value;
			}
		}

		/// <summary>
		/// 準備UIを取得する.
		/// </summary>
		/// <value>The ready UI.</value>
		public MultiQuestReadyUI ReadyUI {
			get {
				return this.readyUI;
			}
		}

		/// <summary>
		/// 一覧UIを取得する.
		/// </summary>
		/// <value>The list UI.</value>
		public MultiQuestListUI ListUI {
			get {
				return this.listUI;
			}
		}

		/// <summary>
		/// ナンバーUIを取得する.
		/// </summary>
		/// <value>The numbers UI.</value>
		public MultiQuestNumbersUI NumbersUI {
			get {
				return this.numbersUI;
			}
			set {
				this.numbersUI = value;
			}
		}

		/// <summary>
		/// ステートの変更.
		/// </summary>
		/// <param name="key">Key.</param>
		public void StateChange (SceneSendKey key) {
			// The same as calling SendEvent directly; kept for callers that prefer the name.
			this.SendEvent (key);
		}

		/// <summary>
		/// OnDestroy.
		/// </summary>
		protected override void OnDestroy () {
			// Loaded assets are cleared before the base singleton teardown, while the static Asset
			// accessor can still reach this instance.
			Asset.Clear ();
			base.OnDestroy ();
		}
	}
}
