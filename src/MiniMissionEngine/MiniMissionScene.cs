	/// <summary>
	/// ミニミッションシーン.
	/// </summary>
	namespace MiniMissionEngine
	{
		using UnityEngine;
		using Menu;
		using Nordatro;

		/// <summary>
		/// ミニミッションシーンのクラス.
		/// </summary>
		public class MiniMissionScene : SingletonMonoBehaviour<MiniMissionScene>, ISceneRootEnable
		{
			// ***********************************************
			// 内部変数.
			// ***********************************************
			[SerializeField]
			private bool isEnable = false;	// シーンが有効か?
			/// <summary>
			/// IsEnable decides whether MiniMissionLoadAction sends Make, and MiniMissionAction
			/// polls IsReady before it switches scenes.
			/// </summary>
			public bool IsEnable {get {return isEnable;}}
			[SerializeField]
			private bool isReady = false;	// シーンの準備ができているか?
			public bool IsReady {get {return isReady;}}

			// ***********************************************
			// パブリック.
			// ***********************************************

			/// <summary>
			/// ロード処理開始通知.
			/// </summary>
			public void LoadStart()
			{
				// 準備未完了.
				this.isReady = false;
				// 管理者を有効にする.
				this.isEnable = true;
				// ミニミッション情報更新開始.
				Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.startFlag = true;
			}

			/// <summary>
			/// ロード処理終了通知.
			/// </summary>
			public void LoadFinish()
			{
				// LoadFinish is the only place in this class that sets isReady to true. LoadStart
				// and SetEnable(false) both reset it.
				Nordatro.SceneManager.SetLoading(false);
				// 準備完了を通知.
				this.isReady = true;
			}

			/// <summary>
			/// シーン管理するルートオブジェクトの有効設定.
			/// </summary>
			public void SetEnable(bool value)
			{
				this.isEnable = value;
				// Enabling only sets isEnable. Disabling also clears isReady and the manager's
				// startFlag, and a false startFlag lets MiniMissionStandbyCheckAction send the
				// machine back to Standby.
				if (!value) {
					this.isReady = value;
					// ミニミッション情報更新終了.
					Nordatro.SingletonMonoBehaviour<MiniMissionSceneManager>.Instance.startFlag = value;
				}
			}
		}
	}
