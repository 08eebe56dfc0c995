	/// <summary>
	/// ミニミッションシーン管理者.
	/// </summary>
	namespace MiniMissionEngine
	{
		using UnityEngine;
		using Menu;

		/// <summary>
		/// ミニミッションシーン管理者のクラス
		/// </summary>
		public class MiniMissionSceneManager : SceneManager<MiniMissionSceneManager>
		{
			// ***********************************************
			// 内部型.
			// ***********************************************
			/// <summary>
			/// ステートへの送信キー.
			/// </summary>
			public enum SceneSendKey {
				/// <summary>
				/// Member names are used as strings. SendEvent passes key.ToString(),
				/// MiniMissionState compares the names with the current state name, and
				/// MiniMissionSceneCondition matches received events against them. Renaming a
				/// member therefore needs the same change to the state and event names in the FSM.
				/// </summary>
				Standby,	// 待機.
				Load,		// ロード.
				List,		// リスト.
				Reward,		// 報酬.
				Make,		// ミニミッション生成.
			}

			// ***********************************************
			// 内部変数.
			// ***********************************************
			[SerializeField]
			private GeneralUI generalUI = null;		// 全般表示のUI.
			public GeneralUI GeneralUI {get {return this.generalUI;} set {this.generalUI = value;}}

			[SerializeField]
			private ListUI listUI = null;			// リスト表示のUI.
			public ListUI ListUI {get {return this.listUI;} set {this.listUI = value;}}

			[SerializeField]
			private RewardUI rewardUI = null;		// リワード表示のUI.
			public RewardUI RewardUI {get {return this.rewardUI;} set {this.rewardUI = value;}}

			/// <summary>
			/// Set by MiniMissionLoadAction after the bundle loads, and passed to the unloader by
			/// MiniMissionStandbyAction. IconUI and MiniMissionParts read their sprites from it.
			/// </summary>
			[SerializeField]
			private Nordatro.AtlasData atlas = null;	// アトラス.
			public Nordatro.AtlasData Atlas {get {return this.atlas;} set {this.atlas = value;}}			
		}
	}
