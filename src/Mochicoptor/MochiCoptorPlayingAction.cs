/*
 * Playing state task: on entry it shows the game root, hides the result popup, resets the
 * character's rotation, and starts music and a voice line. It sends the Finish event once the
 * finish button has set playFinished.
 */
using UnityEngine;
using LegacyNodeCanvas;

namespace Mochicoptor
{
	[Category("Mochicoptor")]
	public class MochiCoptorPlayingAction : ActionTask
	{
		protected override void OnExecute ()
		{
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.RootEnable(true);
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.UI.Popup.gameObject.SetActive(false);
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.UI.Mochi.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);


			Nordatro.SoundController.PlayBGM(Nordatro.Sound.BGM.Title);
			Nordatro.SoundController.PlayVoice(2001, 49);
		}

		protected override void OnUpdate ()
		{
			if(Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.playFinished){
				Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.SendEvent<MochicoptorManager.SceneSendKey>(MochicoptorManager.SceneSendKey.Finish);
			}
		}

		protected override void OnStop ()
		{
			// The flag is cleared on stop so the press that ended this state is not read again
			// later.
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.playFinished = false;
		}
	}

}
