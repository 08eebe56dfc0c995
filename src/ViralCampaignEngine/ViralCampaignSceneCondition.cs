/*
 * Condition whose own check never passes; it passes only when an OnCustomEvent string equals its
 * sendKey's name, such as "CampaignTop" sent by CampaignMaker.PartsLoad.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace ViralCampaignEngine
{
	/// <summary>
	/// キャンペーンシーンのカスタムイベント監視.
	/// </summary>
	[Category("ViralCampaign")]
	[Task.EventListener("OnCustomEvent")]
	public class ViralCampaignSceneCondition : ConditionTask
	{
		[SerializeField]
		public ViralCampaignSceneManager.SceneSendKey sendKey;

		protected override string info {
			get { return "[" + this.sendKey.ToString() + "]"; }
		}

		protected override bool OnCheck() {
			return false;
		}

		public void OnCustomEvent(string receivedEvent) {
			if (receivedEvent == this.sendKey.ToString()) {
				this.YieldReturn(true);
			}
		}
	}
}
