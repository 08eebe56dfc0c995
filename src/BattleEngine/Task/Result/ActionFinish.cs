/*
 * Closes the result screen: activates the root curtain, opens it at once, then closes it over half
 * a second, and ends the task when the close callback fires.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace BattleEngine.Task.Result
{
	public class ActionFinish : ResultActionTask
	{
		private IEnumerator enumerator = null;

		protected override void OnExecute()
		{
			enumerator = ResultFinish();
		}

		protected override void OnUpdate()
		{
			if( enumerator != null && enumerator.MoveNext() == false ){ enumerator = null; }

			if( enumerator == null ){ EndAction(); }
		}

		private IEnumerator ResultFinish()
		{
			var curtain = BattleManager.UI.Root.Curtain;
			bool isTween = true;
			curtain.SetActive( true );
			curtain.Open();
			curtain.Close( 0.5f, ()=>isTween = false );
			while( isTween ){ yield return null; }
			EndAction();
		}
	}
}
