using Nordatro;
using UnityEngine;

namespace MultiQuestEngine
{
	/// <summary>
	/// マルチクエスト.
	/// </summary>
	public class MultiQuestScene : SingletonMonoBehaviour<MultiQuestScene>, ISceneRootEnable
	{
		/// <summary>
		/// 準備完了.
		/// </summary>
		[SerializeField]
		private bool isReady;
		
		/// <summary>
		/// アクティブ状態.
		/// </summary>
		[SerializeField]
		private bool isEnable;

		/// <summary>
		/// アクティブ状態取得.
		/// </summary>
		public bool IsEnable {
			get {
				return this.isEnable;
			}
		}

		/// <summary>
		/// 準備完了取得.
		/// </summary>
		/// <value><c>true</c> on ready; otherwise, <c>false</c>.</value>
		public bool IsReady {
			get {
				return this.isReady;
			}
		}

		/// <summary>
		/// ロード開始時に呼ばれる.
		/// </summary>
		public void LoadStart () {
			// Readiness is cleared on load start and set again only by LoadFinish.
			this.isReady = false;
			Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.startFlag = true;
		}
	
		/// <summary>
		/// ロード終了時に呼ばれる.
		/// </summary>
		public void LoadFinish () {
			Nordatro.SceneManager.SetLoading (false);
			this.isReady = true;
		}
		
		/// <summary>
		/// シーン遷移フローは、呼ばれただけ.
		/// </summary>
		/// <param name="value">If set to <c>true</c> value.</param>
		public void SetEnable (bool value) {
			// Only disabling resets the start flag and readiness; enabling leaves both as they
			// are, so a later LoadFinish is what marks the scene ready.
			this.isEnable = value;
			if (!value) {
				Nordatro.SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.startFlag = value;
				this.isReady = value;
			}
		}
	}
}
