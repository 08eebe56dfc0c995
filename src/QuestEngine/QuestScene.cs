/*
 * Scene singleton for the quest screen. It owns the data, the texture cache, the state machine and
 * the UI references, and exposes them through static properties that read the current instance. It
 * also holds the load flags that scene tasks poll: LoadStart marks the scene loading and not
 * ready, LoadFinish marks it ready, and SetEnable(false) clears both.
 */
using UnityEngine;
using Nordatro;

namespace QuestEngine
{
	/// <summary>
	/// クエストシーン
	/// </summary>
	public class QuestScene : SingletonMonoBehaviour<QuestScene>, ISceneRootEnable
	{
		/// <summary>ページ種別</summary>
		public enum Type {
			/// <summary>エリア</summary>
			Area,
			/// <summary>ダンジョン</summary>
			Dungeon,
		}

		[SerializeField]
		Type pageType;

		[SerializeField]
		bool isLoad;

		[SerializeField]
		bool isReady;

		[SerializeField]
		bool isEnable;

		[SerializeField]
		QuestState questState;

		[SerializeField]
		QuestEngine.UI.UICanvas uiCanvas;

		[SerializeField]
		QuestEngine.UI.SelectArea selectArea;

		/// <summary>
		/// Created with the scene object, so data and textures last as long as this instance unless
		/// they are cleared.
		/// </summary>
		QuestData questData = new QuestData ();

		QuestAsset questAsset = new QuestAsset ();

		/// <summary>ロード中かどうか</summary>
		public bool IsLoad {
			get { return isLoad; }
		}

		/// <summary>準備完了しているかどうか</summary>
		public bool IsReady {
			get { return isReady; }
		}

		/// <summary>有効かどうか</summary>
		public bool IsEnable {
			get { return isEnable; }
		}

		/// <summary>画面データ</summary>
		public static QuestData Data {
			get {
				return SingletonMonoBehaviour<QuestScene>.Instance.questData;
			}
		}

		/// <summary>画面アセット</summary>
		public static QuestAsset Asset {
			get {
				return SingletonMonoBehaviour<QuestScene>.Instance.questAsset;
			}
		}

		/// <summary>ステート</summary>
		public static QuestState State {
			get {
				return SingletonMonoBehaviour<QuestScene>.Instance.questState;
			}
		}

		/// <summary>UI</summary>
		public static QuestEngine.UI.UICanvas UI {
			get {
				return SingletonMonoBehaviour<QuestScene>.Instance.uiCanvas;
			}
		}

		/// <summary>エリア選択表示</summary>
		public static QuestEngine.UI.SelectArea Select {
			get {
				return SingletonMonoBehaviour<QuestScene>.Instance.selectArea;
			}
		}

		public static Type PageType{
			// Falls back to Dungeon when no instance exists, so the getter can be read even while
			// no quest scene instance exists.
			get { return HasInstance ? Instance.pageType : Type.Dungeon; }
			set {
				TryAction (ins => {
					ins.pageType = value;
				});
			}
		}

		/// <summary>
		/// 読み込み処理を開始する
		/// </summary>
		public void LoadStart ()
		{
			isLoad = true;
			isReady = false;
		}

		/// <summary>
		/// 読み込み処理は完了した
		/// </summary>
		public void LoadFinish ()
		{
			isReady = true;
		}
		
		public void SetEnable (bool value)
		{
			isEnable = value;
			// Disabling also drops the load and ready flags, so a later QuestAction waits for a
			// fresh LoadFinish.
			if (!value) {
				isLoad = false;
				isReady = false;
			}
		}
	}
}
