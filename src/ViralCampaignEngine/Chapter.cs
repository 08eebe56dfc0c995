/*
 * Lays out one chapter entry's title and section labels according to the part type, and on click
 * records the chapter id in both the story maker and UserManager, then sends the StoryScenario
 * scene event. Setup has to run before a click, or chapterId keeps its serialized value.
 */
using UnityEngine;
using Menu;
using Nordatro;

namespace ViralCampaignEngine
{
	public class Chapter : MonoBehaviour 
	{
		[SerializeField]
		private int chapterId;
		[SerializeField]
		private UILabel titleLabel;
		[SerializeField]
		private UILabel sectionNumber;
		/// <summary>
		/// Main and Event entries put the title at y -15 and the section at y 20; Sub entries use
		/// only the title, at y 5.
		/// </summary>
		private Vector3 mainTitlePosition = new Vector3 (0, -15f, 0);
		private Vector3 mainSectionPosition = new Vector3 (0, 20f, 0);
		private Vector3 subTitlePosition = new Vector3 (0, 5f, 0);

		private void OnClick()
		{
			// Both stores get the same id before the scene event is sent.
			ViralCampaignMaker.Instance.StoryMaker.CurrentChapterId = this.chapterId;
			UserManager.CurrentChapterId = this.chapterId;
			ViralCampaignSceneManager.Instance.SendEvent(ViralCampaignSceneManager.SceneSendKey.StoryScenario);
		}

		public void Setup(int partId, int chapterId, string title, string section, Part.PartType type)
		{
			this.chapterId = chapterId;
			this.titleLabel.text = title;
			// Main and Event share one layout; Sub hides the section label and ignores the section
			// argument; any other value leaves the positions and section text unchanged.
			switch(type)
			{
				case Part.PartType.Main:
				{
					this.titleLabel.gameObject.transform.localPosition = this.mainTitlePosition;
					this.sectionNumber.gameObject.transform.localPosition = this.mainSectionPosition;
					this.sectionNumber.text = section;
					break;
				}
				case Part.PartType.Sub:
				{
					this.titleLabel.gameObject.transform.localPosition = this.subTitlePosition;
					this.sectionNumber.gameObject.SetActive(false);
					break;
				}
				case Part.PartType.Event:
				{
					this.titleLabel.gameObject.transform.localPosition = this.mainTitlePosition;
					this.sectionNumber.gameObject.transform.localPosition = this.mainSectionPosition;
					this.sectionNumber.text = section;
					break;
				}
			}
		}
	}
}
