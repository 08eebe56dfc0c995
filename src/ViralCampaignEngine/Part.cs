/*
 * Shows one story part entry. Setup stores the id, takes its background from the story maker and
 * sets the type to Main, overwriting any earlier value. Clicking records the part id in both
 * stores and sends StoryChapter.
 */
using UnityEngine;
using Nordatro;

namespace ViralCampaignEngine
{
	public class Part : MonoBehaviour 
	{
		[SerializeField]
		private int partId;
		[SerializeField]
		private UITexture bg;
		public PartType type;

		public void Setup(int id)
		{
			this.partId = id;
			this.bg.mainTexture = ViralCampaignMaker.Instance.StoryMaker.GetPartTexture(id);
			type = PartType.Main;
		}

		private void OnClick()
		{
			ViralCampaignMaker.Instance.StoryMaker.CurrentPartId = this.partId;
			Menu.UserManager.CurrentPartId = this.partId;
			ViralCampaignSceneManager.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.StoryChapter);
		}

		public enum PartType
		{
			Main,
			Sub,
			Event,
		}
	}
}
