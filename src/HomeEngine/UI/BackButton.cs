using Nordatro;
using UnityEngine;
using Nordatro.Sound;

namespace HomeEngine.UI
{
	public class BackButton : MonoBehaviour 
	{
		[SerializeField] private GameObject topicPath;
		
		/// <summary>
		/// Each state closes its own panel and moves up one level. From the home top the event goes
		/// to the scene manager. Other states only play the sound.
		/// </summary>
		void OnClick()
		{
			HomeState s = HomeScene.State;
			if(s.IsHomeTop)
			{
				SceneManager sceneMgr = SceneManager.DoesInstanceExist();
				if (sceneMgr)
				{
					sceneMgr.SendEvent(SceneSendKey.Home);
				}
			}
			else if(s.IsQuestSelect)
			{
				HomeScene.Canvas.SetQuestSelect(false);
				s.SendEvent(Task.HomeSendKey.HomeTop);
			}
			else if(s.IsSingleQuest)
			{
				HomeScene.Canvas.SetSingleQuest(false);
				s.SendEvent(Task.HomeSendKey.QuestSelect);
			}
			else if(s.IsMultiEntry || s.IsMultiRecruit)
			{
				HomeScene.Canvas.SetMultiQuest(false);
				s.SendEvent(Task.HomeSendKey.QuestSelect);
			}
			AudioManager.PlaySE(SE.TapBack);
		}
	}
}
