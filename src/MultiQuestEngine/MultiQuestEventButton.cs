/*
 * Shows the balloon image only while the button is held, and only while the room list UI's IsClear
 * is false.
 */
using UnityEngine;
using Nordatro;

namespace MultiQuestEngine {
	public class MultiQuestEventButton : MonoBehaviour {
		[SerializeField]
		private UnityEngine.UI.Image balloon;
		[SerializeField]
		private Sprite specialOn;
		[SerializeField]
		private Sprite specialOff;

		private void OnPress(bool isPress){
			if(!SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.RoomListUI.IsClear){
				balloon.gameObject.SetActive(isPress);
			}
		}
	}
}
