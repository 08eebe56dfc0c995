/*
 * Shared header, footer and back-button handling for the multi-quest scene. OnBack reads the scene
 * manager's current state name and either sends it a state event or leaves for the home scene,
 * choosing the home page by whether the player is creating or joining. ColliderActive gates
 * OnBack, so back presses are ignored while colliderEnable is false. FromRoomList makes the area
 * list return to the room list instead of going home.
 */
using UnityEngine;
using Nordatro;
using SceneUtil = HomeEngine.HomeScene;
using QuestEngine.UI;

namespace MultiQuestEngine {
	public class MultiQuestGeneralUI : MonoBehaviour {
		[SerializeField]
		private GameObject headerObject;
		[SerializeField]
		private GameObject footerObject;
		[SerializeField]
		private WorldMap worldMap;
		[SerializeField]private UnityEngine.UI.Text headerText;

		[SerializeField]
		private bool colliderEnable = true;

		public bool FromRoomList = false;

		public WorldMap WorldMap{ get{ return worldMap; } }

		public void HeaderEnable(bool value){
			headerObject.SetActive(value);
			footerObject.SetActive(value);
		}

		public void SetHeader(string headerText){
			// The parameter shadows the field, so this. is needed to reach the Text component.
			this.headerText.text = headerText;
		}

		public void ColliderActive(bool value){
			colliderEnable = value;
		}

		public void OnBack(){
			if(colliderEnable){
				SingletonMonoBehaviour<MultiQuestSceneManager>.TryAction(manager => {
					// States are matched by name string; any state not listed here ignores the
					// back press.
					switch(manager.CurrentStateName){
					case "AreaList":
						// When areas were opened from the room list: switch to Join, hide the area
						// UI and event background, and return to the room list.
						if(FromRoomList){
							SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.sceneType = MultiQuestSceneManager.SelectSceneType.Join;
							SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.AreaListUI.SetActive(false);
							SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.EventBG.SetActive(false);
							manager.SendEvent<MultiQuestSceneManager.SceneSendKey>(MultiQuestSceneManager.SceneSendKey.RoomList);
						}else{
							// Creating a room returns to the home recruit page, anything else to
							// the entry page.
							if(manager.sceneType == MultiQuestSceneManager.SelectSceneType.Create){
								SceneUtil.PageType = SceneUtil.Type.MultiRecruit;
							}else{
								SceneUtil.PageType = SceneUtil.Type.MultiEntry;
							}
							Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Home);
							// Disables this multi-quest scene after requesting the home
							// transition.
							SingletonMonoBehaviour<MultiQuestScene>.Instance.SetEnable(false);
						}
						break;
					case "QuestList" :
						manager.SendEvent<MultiQuestSceneManager.SceneSendKey>(MultiQuestSceneManager.SceneSendKey.AreaLoad);
						break;
					// The advent list goes back to areas the same way the quest list does.
					case "AdventList":
						manager.SendEvent<MultiQuestSceneManager.SceneSendKey>(MultiQuestSceneManager.SceneSendKey.AreaLoad);
						break;
					case "Ready":
						// Creators step back to quest selection; anyone else leaves for the home
						// entry page.
						if(manager.sceneType == MultiQuestSceneManager.SelectSceneType.Create){
							manager.SendEvent<MultiQuestSceneManager.SceneSendKey>(MultiQuestSceneManager.SceneSendKey.QuestList);
						}else{
							SceneUtil.PageType = SceneUtil.Type.MultiEntry;
							Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Home);
							SingletonMonoBehaviour<MultiQuestScene>.Instance.SetEnable(false);
						}
						break;
					case "Numbers":
						manager.SendEvent<MultiQuestSceneManager.SceneSendKey>(MultiQuestSceneManager.SceneSendKey.Ready);
						// Stepping back from the numbers state also resets the number held by
						// NumbersUI.
						SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.NumbersUI.ResetNumber();
						break;
					case "Matching":
						// Matching is left through the matching UI's own cancel rather than a
						// direct state event.
						SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.MatchingUI.OnCancel();
						break;
					case "RoomList":
						// When the room list was reached from the area list, the scene type is
						// forced to Join before going to Ready.
						if(manager.LastStateName == "AreaList"){
							SingletonMonoBehaviour<MultiQuestSceneManager>.Instance.sceneType = MultiQuestSceneManager.SelectSceneType.Join;
						}
						manager.SendEvent<MultiQuestSceneManager.SceneSendKey>(MultiQuestSceneManager.SceneSendKey.Ready);
						break;
					}
				});
			}
		}
	}
}
