/*
 * Scene FSM task that starts the campaign scene's load once, then on each update switches to that
 * scene as soon as LoadFinish has marked it ready.
 */
using Nordatro;

namespace ViralCampaignEngine
{
	/// <summary>
	/// [ViralCampaign]
	/// ViralCampaignシーンの遷移を実行する.
	/// </summary>
	[LegacyNodeCanvas.Category("SceneManager")]
	public class ViralCampaignAction : Nordatro.SceneActionTask
	{
		protected override void OnExecute()
		{
			// ロード開始.
			SingletonMonoBehaviour<ViralCampaignScene>.Instance.LoadStart();
		}

		protected override void OnUpdate()
		{
			// シーンが準備できていれば遷移させる.
			if (SingletonMonoBehaviour<ViralCampaignScene>.Instance.IsReady) {
				SwitchScene(SingletonMonoBehaviour<ViralCampaignScene>.Instance);
			}
		}
	}
}
