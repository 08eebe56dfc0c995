/*
 * Runs an area jump as an event quest action. OnExecute shows the loading screen and creates the
 * AreaJump coroutine, and each OnUpdate advances it by one step, ending the action when it
 * finishes. AreaJump loads area data, checks the area, moves the chat area on the server when
 * needed, and then loads dungeons and quests.
 */
using System.Collections;
using System.Collections.Generic;

namespace EventQuestEngine.Task {

public class ActionAreaJump : EventQuestActionTask {
		

	private					 IEnumerator	 enumerator;

		protected override string info {
			get { return "AreaJump"; }
		}
					
		protected override void OnExecute () {
			base.OnExecute();

			// 로딩 생성
			Nordatro.SceneFront.TryShowLoading( true , true);



			// 영역 점프
			enumerator = AreaJump();

		}



		protected override void OnUpdate () {
			// 코루틴 가동
			 if( enumerator != null ){
			 	if( !enumerator.MoveNext() ){
			 		enumerator = null;
			 	}
			 }

			// 종료 판정
			if( enumerator == null ){
				EndAction();
			}
		}


		private IEnumerator AreaJump () {
			IEnumerator     loadArea;
			loadArea = ActionAreaLoad.LoadData();
			while( loadArea.MoveNext() ){
				yield return null;
			}

			int areaId = EventQuestEngine.EventQuestScene.State.AreaId;
			Model.UserArea uArea = EventQuestScene.Data.GetUserArea( areaId );
			// A missing or locked area clears State.AreaId to 0 and stops before any server call
			// or quest load.
			if( uArea == null || uArea.locked ){
				EventQuestEngine.EventQuestScene.State.AreaId = 0;
				yield break;
			}
			// The dungeon and quest loads below read the area from the selection.
			EventQuestScene.Data.SelectAreaId = areaId;
				
			// MoveArea is sent only when the chat area differs. The loop yields each frame until
			// the callback stores a result, with no timeout.
			if( Nordatro.GameData.ChatArea != areaId ){
				Model.MoveAreaResult result = null;
				ApiCall.MoveArea( areaId , call => result = call );
				while( result == null ) yield return null;

			Nordatro.GameData.ChatArea = result.area.id;
			Nordatro.SingletonMonoBehaviour<LogChatEngine.ChatManager>.TryAction( chat => chat.ClearType( LogChatEngine.ChatType.Area ) );
			Menu.UserManager.bgColor = StringExtensions.ToColor32( result.area.color_code ); 
			}				
				
			//던전, 쿼스트 로드
		 	IEnumerator loadQuest;
			loadQuest = ActionQuestLoad.QuestLoad();
			while( loadQuest.MoveNext() ) {
				yield return null;
			}

			int questId = EventQuestEngine.EventQuestScene.State.QuestId;
			Model.UserQuest uQuest = EventQuestEngine.EventQuestScene.Data.GetUserQuest( questId );
			// An unknown quest id is cleared to 0.
			if( uQuest == null ){
				EventQuestEngine.EventQuestScene.State.QuestId = 0;
			};
		}
	
	
	}
}
