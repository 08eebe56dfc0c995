/*
 * Shows story StoryId over the black fade background and ends the action through the story's
 * finish callback.
 */
using Nordatro;
using Story;

namespace TitleEngine
{
	public class ActionStory : TitleActionTask
	{
		public int StoryId;

		protected override string info
		{
			get { return "Story"; }
		}

		protected override void OnExecute()
		{
			StoryManager.Show(StoryId, TitleScene.Instance.FadeBlackBG, EndAction);
		}
	}
}
