/*
 * Tracks whether the guild page is shown and whether its load has finished, and keeps
 * GuildSceneManager.startFlag in step. LoadStart raises startFlag, and disabling the page lowers
 * it together with the ready flag.
 */
using UnityEngine;
using Nordatro;

namespace GuildEngine {
	public class GuildScene : Nordatro.SingletonMonoBehaviour<GuildScene>, Nordatro.ISceneRootEnable {
		[SerializeField] private bool isReady;
		[SerializeField] private bool isEnable;

		/// <summary>
		/// ページが表示中かどうか
		/// </summary>
		public bool IsEnable {
			get { return this.isEnable; }
		}

		/// <summary>
		/// ページのロードが完了したかどうか
		/// </summary>
		public bool IsReady {
			get { return this.isReady; }
		}

		/// <summary>
		/// 一連の命令の開始時に一度だけ呼ばれる
		/// </summary>
		public void LoadStart () {
			this.isReady = false;
			SingletonMonoBehaviour<GuildSceneManager>.Instance.startFlag = true;
		}

		/// <summary>
		/// 一連の命令の完了時に一度だけ呼ばれる
		/// </summary>
		public void LoadFinish () {
			// Clears the scene manager's loading state before the page is reported as ready.
			Nordatro.SceneManager.SetLoading(false);
			this.isReady = true;
		}

		public void SetEnable (bool value) {
			this.isEnable = value;
			// Enabling the page only sets the flag; readiness comes back only through LoadFinish.
			if (!value) {
				SingletonMonoBehaviour<GuildSceneManager>.Instance.startFlag = value;
				this.isReady = value;
			}
		}
	}
}
