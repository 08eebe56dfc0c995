/*
 * Result popup: OK submits the count shown in the heart text through the minigame score API and
 * runs the manager callback when the reply arrives. Cancel resumes play.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mochicoptor
{
	public class Popup : MonoBehaviour
	{
		[SerializeField]
		private Text heartCount;
		public Text HeartCount {
			get {
				return heartCount;
			}
			set {
				heartCount = value;
			}
		}
		[SerializeField]
		private Text diaCount;
		public Text DiaCount {
			get {
				return diaCount;
			}
			set {
				diaCount = value;
			}
		}

		public void OnEnter(){
			ApiCall.UpdateMiniGameScore(int.Parse(heartCount.text), MinigameCallback);
		}

		private void MinigameCallback(Model.MiniGameResult result){
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.ExecuteCallback();
		}

		public void OnCancel(){
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.SendEvent<MochicoptorManager.SceneSendKey>(MochicoptorManager.SceneSendKey.Playing);
			// The finish state hid this button, so resuming shows it again.
			Nordatro.SingletonMonoBehaviour<MochicoptorManager>.Instance.UI.FinishButtonEnable(true);
		}
	}

}
