/*
 * Button handler for receiving gifts in bulk: it calls the receive-all API only when at least one
 * non-important present is listed, and otherwise shows a notice that nothing can be received in
 * bulk.
 */
using UnityEngine;


namespace PresentEngine
{
	public class BulkReceiveAction : MonoBehaviour {

		private void OnClick()
		{
			if (Nordatro.SingletonMonoBehaviour<PresentScene>.Instance.UnimportantPresentCount > 0) {
				// Set before the request so that ShowReceiveResult and DestroyReceivedObjects
				// treat the response as a bulk result.
				Nordatro.SingletonMonoBehaviour<PresentScene>.Instance.allReceived = true;
				ApiCall.ReceiveAllUserGifts(Nordatro.SingletonMonoBehaviour<PresentScene>.Instance.ShowReceiveResult);
				Nordatro.SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
			} else {
				Nordatro.SceneFront.TryShowConfirm("一括で受け取れるプレゼントがありません", ()=>{
				});
			}
		}
	}
}
