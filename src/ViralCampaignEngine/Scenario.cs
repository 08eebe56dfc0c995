/*
 * Shows one scenario entry. Setup fills the labels and stores the sheet name; clicking sets up
 * MenuManager for an epilogue run with that sheet, flags a story return, shows loading, loads the
 * Utage scene and clears the story maker's parts.
 */
using UnityEngine;
using Menu;
using Nordatro;

namespace ViralCampaignEngine
{
	public class Scenario : MonoBehaviour 
	{
		[SerializeField]
		private int scenarioId;
		[SerializeField]
		private UILabel titleLabel;
		[SerializeField]
		private UILabel sectionNumber;
		private string sheetName;

		public void Setup(string title, string sectionNumber, string sheetName)
		{
			this.titleLabel.text = title;
			this.sectionNumber.text = sectionNumber;
			// The only value from Setup that OnClick reads; it stays null if Setup never ran.
			this.sheetName = sheetName;
		}

		void OnClick()
		{
			MenuManager.questId = 1;
			MenuManager.scenarioType = ScenarioType.Epilogue;
			// The prologue is cleared so only the epilogue sheet is set for the run.
			MenuManager.prologueId = null;
			MenuManager.epilogueId = this.sheetName;
			UserManager.IsStoryReturn = true;
			SceneFront.TryShowLoading (true);
			Application.LoadLevel("Utage");
			ViralCampaignMaker.Instance.StoryMaker.PartsClear();
		}
	}
}
