using UnityEngine;
using Nordatro;

namespace ViralCampaignEngine
{
	/// <summary>
	/// キャンペーンシーンのクラス.
	/// </summary>
	public class ViralCampaignScene : SingletonMonoBehaviour<ViralCampaignScene>, ISceneRootEnable
	{
		[SerializeField]
		private bool isEnable = false;	// シーンが有効か?
		public bool IsEnable { get { return isEnable; } }

		[SerializeField]
		private bool isReady = false;	// シーンの準備ができているか?
		public bool IsReady { get { return isReady; } }

		/// <summary>
		/// ロード処理開始通知.
		/// </summary>
		public void LoadStart()
		{
			this.isReady = false;
			this.isEnable = true;
			SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.startFlag = true;
		}

		/// <summary>
		/// ロード処理終了通知.
		/// </summary>
		public void LoadFinish()
		{
			Nordatro.SceneManager.SetLoading(false);
			this.isReady = true;
		}

		/// <summary>
		/// シーン管理するルートオブジェクトの有効設定. Turning it off also clears isReady and
		/// startFlag, so the standby check sends the FSM back to Standby.
		/// </summary>
		public void SetEnable(bool value)
		{
			this.isEnable = value;
			if (!value) {
				this.isReady = value;
				SingletonMonoBehaviour<ViralCampaignSceneManager>.Instance.startFlag = value;
			}
		}
	}
}
