/*
 * Chooses an epilogue scenario id in Menu.MenuManager and loads the Utage scene asynchronously. If
 * no scenario is chosen, the action ends with EndAction(false).
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using Nordatro;
using Menu;
using Model;
using Story;

namespace TitleEngine
{
	public class ActionScenarioStart : TitleActionTask
	{
		/// <summary>
		/// The story or comic that must be finished first (0 for none) and the scenario played after it.
		/// </summary>
		public int StoryId;
		public int ComicId;
		public string ScenarioStory;
		public string ScenarioComic;

		protected override string info
		{
			get { return "ScenarioStart"; }
		}

		protected override void OnExecute()
		{
			Menu.MenuManager.scenarioType = ScenarioType.Epilogue;
			Menu.MenuManager.prologueId = null;
			Menu.MenuManager.epilogueId = null;

			// When a story gate is set, its scenario plays only if that story is finished, and the
			// comic branch is not tried. For example, StoryId 5 unfinished leaves epilogueId null
			// and ends the action. The story gate is checked before the comic gate.
			if (0 < StoryId && !string.IsNullOrEmpty(ScenarioStory))
			{
				if (Nordatro.StoryData.GetStoryState(StoryId) == Nordatro.StoryData.State.Finished)
				{
					Menu.MenuManager.epilogueId = ScenarioStory;
				}
			}
			else if (0 < ComicId && !string.IsNullOrEmpty(ScenarioComic))
			{
				if (Nordatro.StoryData.GetComicState(ComicId) == Nordatro.StoryData.State.Finished)
				{
					Menu.MenuManager.epilogueId = ScenarioComic;
				}
			}
			else if (!string.IsNullOrEmpty(ScenarioStory))
			{
				Menu.MenuManager.epilogueId = ScenarioStory;
			}
			else if (!string.IsNullOrEmpty(ScenarioComic))
			{
				Menu.MenuManager.epilogueId = ScenarioComic;
			}

			if (!string.IsNullOrEmpty(Menu.MenuManager.epilogueId))
			{
				SceneManager.LoadSceneAsync("Utage");
			}
			else
			{
				EndAction(false);
			}
		}
	}
}
