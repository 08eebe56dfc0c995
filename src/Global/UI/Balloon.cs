/*
 * Opens the chat scene on click, except while GameData.IsTutee is set.
 */
using UnityEngine;
using Nordatro;

namespace Global.UI 
{
	public class Balloon : MonoBehaviour 
	{
		private void OnClick()
		{
			if (GameData.IsTutee)
				return;

			var chatScene = SingletonMonoBehaviour<ChatEngine.ChatScene>.Instance;
			
			chatScene.LoadStart();
			chatScene.SetEnable(true);
		}
	}
}
