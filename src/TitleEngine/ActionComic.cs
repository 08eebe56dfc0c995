/*
 * Stops the BGM, shows comic ComicId over the black fade background, and ends the action through
 * the reader's callback.
 */
using Nordatro;

namespace TitleEngine
{
	public class ActionComic : TitleActionTask
	{
		public int ComicId;

		protected override string info
		{
			get { return "Comic"; }
		}

		protected override void OnExecute()
		{
			SoundController.StopBGM(0.5f);
			ComicReader.ComicManager.Show(ComicId, TitleScene.Instance.FadeBlackBG, EndAction);
		}
	}
}
