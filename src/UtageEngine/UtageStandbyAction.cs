/*
 * Node-canvas action that resets the scenario scene on entry: sound stopped, UI root and rename
 * window hidden, and the alpha values reset to 1.0 for the speaker and 0.4 for others. OnUpdate
 * sends the Setup event every frame once a player name exists, even an empty one.
 */
using UnityEngine;

using LegacyNodeCanvas;

namespace UtageEngine
{
	[Category("Utage")]
	public class UtageStandbyAction : ActionTask {

		public UtageStandbyAction()
		{
        }

		protected override void OnExecute()
        {
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.SoundStop();
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.UIRootActive(false);
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.NameChangeWindowEnable(false);

            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.speakerColor = 1.0f;
            Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.otherColor = 0.4f;
        }
        
		protected override void OnUpdate()
		{
            if (Menu.UserManager.playerName != null)
            {
                Nordatro.SingletonMonoBehaviour<UtageSceneManager>.Instance.SendEvent(UtageSceneManager.SceneSendKey.Setup);
            }
		}
	}
}
