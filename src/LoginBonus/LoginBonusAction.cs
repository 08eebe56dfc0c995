/*
 * Scene task that makes sure the LoginBonus scene is loaded, marks it as loading, and switches to
 * it once it is ready.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using NodeCanvas.BehaviourTrees;
using ParadoxNotion.Design;
using Nordatro;

namespace LoginBonus
{
	public class LoginBonusAction : SceneActionTask
	{
		protected sealed override void OnExecute()
		{
			loadStart = LoadStart();
			// Advances once right away, so when the manager already exists, Scene.LoadStart runs
			// within this call.
			loadStart.MoveNext();
		}

		//------------------------

		protected sealed override void OnUpdate()
		{
			if(loadStart != null) {
				if(loadStart.MoveNext()) return;
				loadStart = null;
			}
			// IsReady is set by ActionLoad through Scene.LoadFinish.
			if(LoginBonusManager.Scene.IsReady) {
				SwitchScene(LoginBonusManager.Scene);
			}
		}

		//------------------------

		IEnumerator LoadStart()
		{
			if(!SingletonMonoBehaviour<LoginBonusManager>.HasInstance) {
				SceneFront.TryShowLoading(true, true);
				var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("LoginBonus", LoadSceneMode.Additive);
				while(!load.isDone) yield return null;
			}
			LoginBonusManager.Scene.LoadStart();
		}
		//------------------------

		IEnumerator loadStart;
	}
}
