/*
 * Opens the result cut-in. It starts the winner music and the background finish animation, then
 * opens the battle curtain over half a second. Once the curtain is open, it waits until the
 * background reports IsNext before ending the task.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Nordatro;
using Sound = Nordatro.Sound;
using DG.Tweening;

namespace BattleEngine.Task.Result
{
	public class ActionCutin : ResultActionTask
	{
		private IEnumerator cutScene = null;

		protected override void OnExecute()
		{
			cutScene = CutScene();
		}

		protected override void OnUpdate()
		{
			// The field is cleared together with EndAction, so later updates do nothing.
			if( cutScene != null && cutScene.MoveNext() == false ){ cutScene = null; EndAction(); }
		}

		private IEnumerator CutScene()
		{
			SoundController.PlayBGM( Sound.BGM.Winner );

			BattleManager.UI.Root.Battle.CanvasBG.PlayFinish();

			bool isOpen = true;
			var curtain = BattleManager.UI.Root.Battle.Curtain;
			curtain.Open( 0.5f, ()=>isOpen = false );
			while( isOpen ){ yield return null; }

			while( BattleManager.UI.Root.Battle.CanvasBG.IsNext == false ){ yield return null; }
		}
	}
}
