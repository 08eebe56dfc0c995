using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Nordatro;
using Menu;
using Model;
using Story;

namespace TitleEngine
{
	public class ActionScenarioStart : TitleActionTask
	{
		protected override string info
		{
			get { return "ScenarioStart"; }
		}

		protected override void OnExecute()
		{
			// Clears names from earlier runs; only one of the branches below sets EpilogueName.
			Menu.UserManager.ScenarioType = ScenarioType.Epilogue;
			Menu.UserManager.PrologueName = null;
			Menu.UserManager.EpilogueName = null;

			// When an id is set, the scenario plays only if that story or comic is finished; with
			// no id it always plays.
			if (0 < StoryId && !string.IsNullOrEmpty(ScenarioStory))
			{
				if (StoryData.GetStoryState(StoryId) == StoryData.State.Finished)
				{
					Menu.UserManager.EpilogueName = ScenarioStory;
				}
			}
			else if (0 < ComicId && !string.IsNullOrEmpty(ScenarioComic))
			{
				if (StoryData.GetComicState(ComicId) == StoryData.State.Finished)
				{
					Menu.UserManager.EpilogueName = ScenarioComic;
				}
			}
			else if (!string.IsNullOrEmpty(ScenarioStory))
			{
				Menu.UserManager.EpilogueName = ScenarioStory;
			}
			else if (!string.IsNullOrEmpty(ScenarioComic))
			{
				Menu.UserManager.EpilogueName = ScenarioComic;
			}

			if (!string.IsNullOrEmpty(Menu.UserManager.EpilogueName))
			{
				// Loading the scenario scene leaves the title flow; EndAction runs only when
				// nothing is to play.
				SceneManager.LoadSceneAsync("Utage");
			}
			else
			{
				EndAction(false);
			}
		}
	}
}
