/*
 * Node-canvas action that starts the chosen BGM through SoundController and ends at once. Its
 * label shows the track name.
 */
using Nordatro.Sound;
using LegacyNodeCanvas;

namespace Nordatro
{
	public class SceneAudioAction : SceneActionTask
	{
		[UnityEngine.SerializeField]
		public BGM bgm;

		protected override string info
		{
			get
			{
				return "Sound BGM [" + bgm.ToString() + "]" ;
			}
		}

		protected override void OnExecute()
		{
			SoundController.PlayBGM(bgm);
			EndAction();
		}
	}
}
