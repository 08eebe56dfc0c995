/*
 * Starts the player's skill. It holds the wait motion and, one frame later, ends the skill through
 * BlazeFinish if no target exists, or else resets the hit count and raises the scene's BlazeDrive
 * event.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace BattleEngine
{
	public class PlayerSkillAction : PlayerActionTask
	{
		IEnumerator skillAction;
		private bool misfire;
		protected override string info
		{
			get { return "Skill"; }
		}
		protected override void OnExecute()
		{
			state.Player.UIFighter.PlayWait(false);
			skillAction = SkillAction();
		}
		protected override void OnUpdate()
		{
			if (skillAction != null)
			{
				if (!skillAction.MoveNext())
					skillAction = null;
			}
		}
		private IEnumerator SkillAction()
		{
            yield return null;
            Enemy target = BattleManager.Data.Wave.StrikeTroop.SelectTarget(false);
            misfire = target == null;
            if (misfire)
            {
                // The misfire event goes through the player's own state object, not through this
                // task's SendEvent.
                state.Player.State.SendEvent(PlayerSendKey.BlazeFinish);
            }
            else
            {
                state.Player.Data.Blaze.ResetHitCount();
                BattleManager.SceneState.SetEvent(Task.Scene.BattleSendKey.BlazeDrive);
            }
		}
	}
}
