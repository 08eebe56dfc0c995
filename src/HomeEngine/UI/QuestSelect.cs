/*
 * Handles the quest select panel. The story and event buttons send scene events. The multi recruit
 * button shows the multi tutorial popup when a SceneFront exists, then moves the home state to
 * MultiRecruit. EnableEventQuest grays out and blocks the event and multi buttons together.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using MultiQuestEngine;

namespace HomeEngine.UI
{
	public class QuestSelect : MonoBehaviour
	{
		[SerializeField]
		Animator		animator		= null;
		[SerializeField]
		Image			eventImage		= null;
		[SerializeField]
		Image			multiImage		= null;
		[SerializeField]
		Global.UI.ButtonEvent eventButton		= null;
		[SerializeField]
		Global.UI.ButtonEvent	multiButton		= null;
		[SerializeField]
		Material		grayMaterial	= null;

		public Animator Animator
		{
			get{return animator;}
		}

		public void OnStoryQuest()
		{
			SceneManager.TrySendEvent(SceneSendKey.Quest);
		}

		public void OnEventQuest()
		{
			SceneManager.TrySendEvent(SceneSendKey.EventQuest);
		}

		public void OnMultiRecruit()
		{
			var front = SingletonMonoBehaviour<SceneFront>.Instance;
			if (front)
			{
				front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_multi);
			}
			HomeScene.State.SendEvent(Task.HomeSendKey.MultiRecruit);
		}

		public void EnableEventQuest(bool value)
		{
			eventButton.SetTaboo(!value);
			multiButton.SetTaboo(!value);
			eventImage.material = value ? null : grayMaterial;
			multiImage.material = value ? null : grayMaterial;
		}
	}
}
