/*
 * The back button acts on the collection scene's current state. From "Top" it sends the app-wide
 * Home event, and from "Sort" it sends the collection's own Top event. In any other state it does
 * nothing.
 */
using UnityEngine;
using NodeCanvas;
using Nordatro;

namespace CollectionEngine
{
	public class CollectionBackButton : MonoBehaviour
	{
		void OnClick()
		{
			string state = SingletonMonoBehaviour<CollectionSceneManager>.Instance.CurrentStateName;
			switch (state)
			{
				case "Top":
					SingletonMonoBehaviour<SceneManager>.Instance.SendEvent(SceneSendKey.Home);
					break;
				case "Sort":
					SingletonMonoBehaviour<CollectionSceneManager>.Instance.SendEvent<CollectionSceneManager.SceneSendKey>(CollectionSceneManager.SceneSendKey.Top);
					break;
			}
		}
	}
}
