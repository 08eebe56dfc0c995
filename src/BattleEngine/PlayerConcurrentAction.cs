/*
 * Runs each frame alongside the player's other states: it advances the player's update and, before
 * that, a small state machine that watches the weapon's HP for a change of health band and plays
 * the matching damage, burn-up or death cutscene. The machine goes from Setup to Check, then to
 * Effect when the band changes, to Playing while the cutscene coroutine is stepped, and to Finish.
 * Finish hides the cutscenes and goes back to Check or, after a burn-up or death, stops at End. It
 * reads cutscene activity through BattleManager.UI and waits while any of the three is active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleEngine.Task.Scene;
using BattleEngine.UI;

namespace BattleEngine
{
	public class PlayerConcurrentAction : PlayerActionTask
	{
        private IEnumerator cutscene;
		public enum BombedState
		{
			Setup,
			Check,
			Effect,
			Playing,
			Finish,
			End
		}
		public BombedState bombedState;
		/// <summary>
		/// HP at the last band change or heal; it is not updated while damage stays within one
		/// band, so the band comparison is made against that older value.
		/// </summary>
		public int keepHp;
		public bool bombedPlay = false;
        public bool burnupPlay = false;
		protected override string info
		{
			get { return "Update"; }
		}
		protected override void OnUpdate()
		{
            if (state.Player == null)
                return;

			// The cutscene check runs before this frame's Player.Update.
			BombedAction();

			state.Player.Update(Time.deltaTime);
		}
		private void BombedAction()
		{
			if (bombedState == BombedState.End)
				return;
			
			if (bombedState == BombedState.Setup)
			{
				keepHp = state.Player.Data.Weapon.Data.Hp;
				bombedState = BombedState.Check;
				return;
			}
			if (bombedState == BombedState.Check)
			{
				int newHp = state.Player.Data.Weapon.Data.Hp;
				// A heal only raises the baseline and waits, so healing never starts a cutscene.
				if (keepHp < newHp)
				{
					keepHp = newHp;
					return;
				}
				
				int hpMax = (int)state.Player.Data.Weapon.Data.HpMax;
                Nordatro.WeaponHealth.Status oldStatus = Nordatro.WeaponHealth.HpCheck(keepHp, hpMax);
                Nordatro.WeaponHealth.Status newStatus = Nordatro.WeaponHealth.HpCheck(newHp, hpMax);
                // There is no return after this block, so a band change falls through into the
                // Effect step in the same frame.
                if (oldStatus != newStatus)
				{
					keepHp = newHp;
					bombedState = BombedState.Effect;
				}
            }
			if (bombedState == BombedState.Effect)
			{
				if (!BattleManager.SceneState.IsFight)
					return;
                if (BattleManager.UI.Root.CutScene.Bombed.IsActive || BattleManager.UI.Root.CutScene.Burnup.IsActive || BattleManager.UI.Root.CutScene.Death.IsActive)
					return;

				if (!state.Player.Data.Weapon.Data.IsOperational)
				{	// すでに撃破の演出が表示されているなら実行しない
					bombedState = BombedState.End;
					return;
				}

				// Damage taken while waiting for the fight scene or another cutscene lowers keepHp
				// here, so the cutscene shows the latest, lower band.
				keepHp = Mathf.Min(keepHp, state.Player.Data.Weapon.Data.Hp);
				int hpMax = (int)state.Player.Data.Weapon.Data.HpMax;

                BombedType bombedType = BombedType.None;
                switch (Nordatro.WeaponHealth.HpCheck(keepHp, hpMax))
                {
                    case Nordatro.WeaponHealth.Status.Warning:
                        bombedType = BombedType.DamageSmall;
                        break;
                    case Nordatro.WeaponHealth.Status.Danger:
                        bombedType = BombedType.DamageLarge;
                        break;
                    case Nordatro.WeaponHealth.Status.Broken:
                        bombedType = BombedType.HpEmpty;
                        break;
                }
                // InstantDeath overrides the band, so the death cutscene plays even when HP alone
                // maps to a milder type.
                if (state.Player.Data.Weapon.Data.InstantDeath)
                {
                    bombedType = BombedType.HpEmpty;
                }
                // A band change that maps to no type goes back to Check without a cutscene.
                if (bombedType == BombedType.None)
                {
                    bombedState = BombedState.Check;
                    return;
                }
                // Burn-up and death both set burnupPlay, which makes Finish stop at End.
                if (bombedType == BombedType.HpEmpty)
				{
                    if (state.Player.Data.Weapon.Data.InstantDeath)
                    {
                        var death = BattleManager.UI.Root.CutScene.Death;
                        death.SetActive(true);
                        death.Setup((int)state.Player.Data.Weapon.Data.WeaponId, true);
                        cutscene = death.ShowBurnup();
                    }
                    else
                    {
                        var burnup = BattleManager.UI.Root.CutScene.Burnup;
                        burnup.SetActive(true);
                        burnup.Setup((int)state.Player.Data.Weapon.Data.WeaponId, true);
                        cutscene = burnup.ShowBurnup();
                    }
				    bombedState = BombedState.Playing;
                    burnupPlay = true;
					bombedPlay = true;
				}
				else if(!bombedPlay)
				{
                    // Only reached while bombedPlay is false. This class never clears it, so only
                    // the first damage band change shows the Bombed cutscene, and later ones take
                    // the else branch back to Check.
                    var bombed = BattleManager.UI.Root.CutScene.Bombed;
                    bombed.SetActive(true);
                    bombed.Setup((int)state.Player.Data.Weapon.Data.WeaponId, true, bombedType);
                    cutscene = bombed.ShowBombed();
                    bombedState = BombedState.Playing;
					bombedPlay = true;
				}
                else
                {
                    bombedState = BombedState.Check;
                    return;
                }
			}
            if (bombedState == BombedState.Playing)
            {
                // Steps the cutscene coroutine once per frame; it goes to Finish when the
                // coroutine ends or when the scene leaves the fight.
                if (cutscene.MoveNext())
                {
                    if (!BattleManager.SceneState.IsFight)
                    {
                        bombedState = BombedState.Finish;
                    }
                }
                else
                {
                    bombedState = BombedState.Finish;
                }
                return;
            }
            if (bombedState == BombedState.Finish)
            {
                cutscene = null;
                if (BattleManager.UI.Root.CutScene.Bombed.IsActive)
                    BattleManager.UI.Root.CutScene.Bombed.SetActive(false);
                if (BattleManager.UI.Root.CutScene.Burnup.IsActive)
                    BattleManager.UI.Root.CutScene.Burnup.SetActive(false);
                if (BattleManager.UI.Root.CutScene.Death.IsActive)
                    BattleManager.UI.Root.CutScene.Death.SetActive(false);
                
                // After a burn-up or death cutscene the machine stops at End; after a damage
                // cutscene it keeps watching from Check.
                if (bombedPlay && burnupPlay)
                {
                    bombedState = BombedState.End;
                    return;
                }
                else
                {
                    bombedState = BombedState.Check;
                    return;
                }
            }
        }
	}
}
