/*
 * Switches from battle to result. It fades the music out over one second, locks the UI guard,
 * plays the switch tween and hides the cut-scene curtain once the tween stops. It then calls the
 * result deactivate and activate methods, in that order.
 */
using System.Collections;
using System.Collections.Generic;
using Nordatro;
using DG.Tweening;

namespace BattleEngine.Task.Result
{
	public class ActionFade : ResultActionTask
	{
		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			// The frame-rate setting stays at -1 only while this task runs; OnStop sets it to 15.
			Nordatro.Setting.SetFPS( -1 );

			enumerator = Cutin();
		}

		protected override void OnUpdate()
		{
			if( enumerator != null && enumerator.MoveNext() == false ){ enumerator = null; }

			if( enumerator == null ){ EndAction(); }
		}

		protected override void OnStop()
		{
			Nordatro.Setting.SetFPS( 15 );
		}

		private IEnumerator Cutin()
		{
			Nordatro.SoundController.StopBGM( 1.0f );

			BattleManager.UI.Root.GuardLock( true );
			Tween play = BattleManager.UI.Switch.Play();
			while( play.IsPlaying() ){ yield return null; }
			BattleManager.UI.Root.CutScene.Curtain.SetActive( false );

			BattleManager.Instance.SetResultInActive();
			BattleManager.Instance.SetResultActive();
		}
	}
}
