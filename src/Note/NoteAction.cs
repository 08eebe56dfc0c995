/*
 * Scene action that first checks for a Note manager; if none exists, it shows the loading overlay
 * and loads the Note scene additively. It then starts the scene's loading and switches to the
 * scene once the scene reports ready.
 */
using UnityEngine;
using System.Collections;
using Nordatro;

namespace Note
{
	public class NoteAction : SceneActionTask
	{
		private IEnumerator loadStart;

		protected override void OnExecute()
		{
			loadStart = LoadStart();
			// Stepped once here so the work begins in the same frame the action starts.
			loadStart.MoveNext();
		}

		protected override void OnUpdate()
		{
			if (loadStart != null)
			{
				if (loadStart.MoveNext()) return;

				loadStart = null;
			}

			if (NoteManager.Scene.IsReady)
				SwitchScene(NoteManager.Scene);
		}

		private IEnumerator LoadStart()
		{
			if (!NoteManager.HasInstance)
			{
				SceneFront.TryShowLoading(true, true);

				var load = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(
					"Note", UnityEngine.SceneManagement.LoadSceneMode.Additive);

				while (!load.isDone) yield return null;
			}

			NoteManager.Scene.LoadStart();
		}
	}
}
