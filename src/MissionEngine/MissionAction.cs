/*
 * Scene task that starts the mission scene load and switches to that scene once it reports ready.
 */
using UnityEngine;

namespace MissionEngine
{
/// <summary>
/// ミッションシーン読み込みのアクションタスク
/// </summary>
[LegacyNodeCanvas.Category("SceneManager")]
public class MissionAction : Nordatro.SceneActionTask
{
	protected override void OnExecute ()
	{
		MissionScene.Instance.LoadStart ();
	}
	
	protected override void OnUpdate ()
	{
		if (MissionScene.Instance.IsReady) {
			this.SwitchScene (MissionScene.Instance);
		}
	}
	
}

}
