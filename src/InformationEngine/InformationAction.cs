/*
 * Scene-manager action for the information screen: it calls InformationScene.LoadStart and
 * switches to that scene once IsReady. IsReady always returns true, so the switch happens on the
 * first update.
 */
using UnityEngine;
using NodeCanvas;
using NodeCanvas.Actions;
using Nordatro;

namespace InformationEngine
{
	[Category("SceneManager")]
	public class InformationAction : SceneActionTask 
	{
		GameObject webViewGameObject;
		WebViewObject webViewObject;

		protected override void OnExecute()
		{
			SingletonMonoBehaviour<InformationScene>.Instance.LoadStart();
		}

		protected override void OnUpdate()
		{
			if(SingletonMonoBehaviour<InformationScene>.Instance.IsReady)
			{
				SwitchScene(SingletonMonoBehaviour<InformationScene>.Instance);
			}
		}
	}
}
