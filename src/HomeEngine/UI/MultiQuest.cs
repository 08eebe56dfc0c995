/*
 * Starts a multi quest from the home screen. Both buttons write Join (in the multi entry state) or
 * Create (in the multi recruit state) into the multi quest scene manager, together with Random or
 * Friend. They then set its startFlag and send the MultiQuest scene event.
 */
using UnityEngine;
using Global.UI;
using UnityEngine.UI;
using Nordatro;
using MultiQuestEngine;

namespace HomeEngine.UI
{
	public class MultiQuest : MonoBehaviour
	{
		[SerializeField]
		Animator		animator	= null;
		[SerializeField]
		Image			friendButton= null;
		[SerializeField]
		Image			randomButton= null;

		public Animator Animator
		{
			get{return animator;}
		}

		public void OnMultiRandom()
		{
			var mq = SingletonMonoBehaviour<MultiQuestSceneManager>.Instance;

			if (HomeScene.State.IsMultiEntry)
			{
				mq.sceneType = MultiQuestSceneManager.SelectSceneType.Join;
				mq.selectedQuestType = MultiQuestSceneManager.SelectQuestType.Random;
			}
			else if (HomeScene.State.IsMultiRecruit)
			{
				mq.sceneType = MultiQuestSceneManager.SelectSceneType.Create;
				mq.selectedQuestType = MultiQuestSceneManager.SelectQuestType.Random;
			}
			// In neither state, the scene and quest types keep their earlier values, yet the start
			// flag is still set and the event still sent.
			mq.startFlag = true;
			SceneManager.Instance.SendEvent(SceneSendKey.MultiQuest);
		}

		public void OnMultiFriend()
		{
			var mq = SingletonMonoBehaviour<MultiQuestSceneManager>.Instance;

			if (HomeScene.State.IsMultiEntry)
			{
				mq.sceneType = MultiQuestSceneManager.SelectSceneType.Join;
				mq.selectedQuestType = MultiQuestSceneManager.SelectQuestType.Friend;
			}
			else if (HomeScene.State.IsMultiRecruit)
			{
				mq.sceneType = MultiQuestSceneManager.SelectSceneType.Create;
				mq.selectedQuestType = MultiQuestSceneManager.SelectQuestType.Friend;
			}
			mq.startFlag = true;
			SceneManager.Instance.SendEvent(SceneSendKey.MultiQuest);
		}
	}
}
