/*
 * Handles the story and event buttons of the home quest menu. Setup and EnableEventQuest pick
 * button sprites from the home asset atlas. The two click handlers send Quest or EventQuest to the
 * scene manager.
 */
using Nordatro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;
using Global.UI;
using Menu;

namespace HomeEngine.UI
{
	public class SingleQuest : MonoBehaviour 
	{
		[SerializeField] private ButtonEvent eventButton;
		[SerializeField] private Image storyImage;
		[SerializeField] private Image eventImage;

		public void Setup()
		{
			var atlas = HomeScene.State.Asset.Atlas;
			storyImage.sprite = atlas.FindSprite("btn_questmenu_quest");
		}

		public void OnStoryQuest()
		{
			// The existence check makes a click with no scene manager do nothing instead of
			// throwing.
			var mgr = SceneManager.DoesInstanceExist();
			if(mgr)
			{
				mgr.SendEvent(SceneSendKey.Quest);
			}
		}

		public void OnEventQuest()
		{
			var mgr = SceneManager.DoesInstanceExist();
			if(mgr)
			{
				mgr.SendEvent(SceneSendKey.EventQuest);
			}
		}

		/// <summary>
		/// false swaps in the off sprite and marks the button taboo. SetNativeSize resizes the
		/// image to whichever sprite was chosen.
		/// </summary>
		public void EnableEventQuest(bool value)
		{
			var atlas = HomeScene.State.Asset.Atlas;
			if(value)
			{
				eventImage.sprite = atlas.FindSprite("btn_questmenu_event");
			}
			else
			{
				eventImage.sprite = atlas.FindSprite("btn_questmenu_event_off");
			}
			eventImage.SetNativeSize();
			eventButton.SetTaboo(!value);
		}
	}
}
