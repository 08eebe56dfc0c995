/*
 * NodeCanvas tasks that drive the login bonus sequence through LoginBonusManager's shared state.
 * ActionStandby clears everything and waits for Scene.IsLoad. ActionLoad requests the bonus from
 * the server while it loads the atlas parts, then marks the scene ready. ActionShow brings up the
 * menu and bar, and ActionReward shows the reward popup. ActionEffect plays the bar phase, the
 * cut-in phase and the wait-for-tap phase. The coroutine-based actions advance their enumerator
 * once per OnUpdate and call EndAction when it is exhausted.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using ParadoxNotion;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using Nordatro;
using Battle;
using Sound = Nordatro.Sound;

namespace LoginBonus.Task
{
	[Category("Maken/LoginBonus")]
	public abstract class LoginBonusActionTask : ActionTask
	{
	}

	//------------------------

	[Category("Maken/LoginBonus")]
	public class ConditionStandby : ConditionTask
	{
		protected sealed override bool OnCheck()
		{
			// Returns false while already in Standby. Otherwise it returns true only when the
			// scene is neither enabled nor loading.
			if(LoginBonusManager.State.IsStandby) {
				return false;
			}
			return !(LoginBonusManager.Scene.IsEnable || LoginBonusManager.Scene.IsLoad);
		}
		
		//------------------------

		protected override string info
		{
			get {return "Active？";}
		}
	}

	//------------------------

	public class ActionLoad : LoginBonusActionTask
	{
		protected sealed override string info
		{
			get {return "Load";}
		}

		//------------------------

		protected sealed override void OnExecute()
		{
			SceneFront.TryShowLoading(true, true);
			// The coroutine is only created here; OnUpdate steps it.
			load = Load();
		}

		//------------------------

		protected sealed override void OnUpdate()
		{
			if(load != null) {
				if(!load.MoveNext()) load = null;
			}
			if(load == null) {
				// After loading, the action still waits for the scene to be enabled before it
				// hides the loading screen.
				if(LoginBonusManager.Scene.IsEnable) {
					SceneFront.TryShowLoading(false, true);
					EndAction();
				}
			}
		}

		//------------------------

		IEnumerator Load()
		{
			Model.ReceiveLoginBonusResult result = null;
			// The request is sent first so the response can arrive while the parts are loading.
			ApiCall.ReceiveLoginBonus(res => {
				result = res;
			});

			var loadParts = LoginBonusManager.Asset.LoadParts();
			while(loadParts.MoveNext()) yield return null;

			while(result == null) yield return null;
			// Runs only once the callback has supplied a result. LoadFinish then sets IsReady,
			// which LoginBonusAction waits on.
			LoginBonusManager.Data.SetResult(result);
			LoginBonusManager.State.EffectStart = false;
			LoginBonusManager.Scene.LoadFinish();
		}
		//------------------------

		IEnumerator load;
	}

	//------------------------

	public class ActionShow : LoginBonusActionTask
	{
		protected sealed override string info
		{
			get {return "Show";}
		}

		//------------------------

		protected sealed override void  OnExecute()
		{
			gayaSound = null;
			LoginBonusManager.Front.SetActive(false);
			LoginBonusManager.UI.SetActive(true);
			LoginBonusManager.UI.Menu.SetActive(true);
			LoginBonusManager.UI.Cutin.SetActive(false);

			LoginBonusManager.UI.Bar.SetActive(true);
			LoginBonusManager.UI.Bar.Setup();

			// Touch input is enabled only when a bonus was received this time.
			if(LoginBonusManager.Data.IsReceived) {
				MenuVoice.Play("menu_login_bonus");
				LoginBonusManager.UI.TouchEnable(true);
			} else {
				LoginBonusManager.UI.TouchEnable(false);
			}
			Nordatro.SceneFront.TryAction(front => {
				front.PopupTutorial.Show(PopupTutorial.Type.tutorial_popup_login_bonus);
			});
		}

		//------------------------

		protected sealed override void OnUpdate()
		{
			// Restarts the ambient sound whenever it stops, so it loops while this action runs.
			if(gayaSound == null || !gayaSound.IsPlaying) {
				gayaSound = SoundController.PlaySE(Sound.SE.TownGaya1);
			}
		}

		//------------------------

		protected sealed override void OnStop()
		{
			if(gayaSound != null && gayaSound.IsPlaying) {
				// Fades the sound out over half a second when the action stops.
				gayaSound.Stop(0.5f);
			}
			gayaSound = null;
		}
		//------------------------

		ISoundPlayer gayaSound;
	}

	//------------------------

	public class ActionReward : LoginBonusActionTask
	{
		protected sealed override string info
		{
			get {return "Reward";}
		}

		//------------------------

		protected sealed override void  OnExecute()
		{
			// Expects a received bonus, because RewardPopup.Show reads its fields.
			var bonus = LoginBonusManager.Data.Result.received_login_bonus;
			LoginBonusManager.Front.SetActive(true);
			LoginBonusManager.Front.TouchEnable(false);
			LoginBonusManager.Front.RewardPopup.SetActive(true);
			// The action ends only after the popup's Hide animation completes and calls back.
			LoginBonusManager.Front.RewardPopup.Show(bonus, () => {
				SceneFront.TryShowLoading(true, true);
				EndAction();
			});
		}
	}

	//------------------------

	public class ActionEffect : LoginBonusActionTask
	{
		protected sealed override string info
		{
			get {return "Effect";}
		}

		//------------------------

		protected sealed override void  OnExecute()
		{
			LoginBonusManager.Front.SetActive(true);
			LoginBonusManager.Front.TouchEnable(true);
			LoginBonusManager.Front.RewardPopup.SetActive(false);
			LoginBonusManager.UI.TouchEnable(false);
			LoginBonusManager.UI.Bar.WorkingEnable(false);
			LoginBonusManager.UI.Bar.EffectEnable(true);

			effect = Effect();
		}

		//------------------------

		protected sealed override void OnUpdate()
		{
			if(effect != null) {
				if(!effect.MoveNext()) effect = null;
			}
			if(effect == null) {
				EndAction();
			}
		}

		//------------------------

		IEnumerator Effect()
		{
			var state = LoginBonusManager.State;
			var asset = LoginBonusManager.Asset;

			var loadEffect = asset.LoadEffect();
			while(loadEffect.MoveNext()) yield return null;

			// Phase one plays the bar animation until it reaches End. A skip tap jumps straight to
			// End.
			var ridyAnim = LoginBonusManager.UI.Bar.RidyAnimator;
			ridyAnim.SetBool("IsMove", true);
			// EffectSkip is cleared before each phase, so a tap from an earlier phase does not
			// skip this one.
			state.EffectSkip = false;
			while(true) {
				// Yields before checking, so the animator has a frame to apply the bool or the
				// Play call.
				yield return null;
				if(state.EffectSkip) ridyAnim.Play("End", 0);
				var animInfo = ridyAnim.GetCurrentAnimatorStateInfo(0);
				if(animInfo.IsName("End")) break;
			}

			LoginBonusManager.UI.Cutin.SetActive(true);
			LoginBonusManager.UI.Cutin.Setup();
			var cutinAnim = LoginBonusManager.UI.Cutin.Animator;
			SoundController.PlaySE(Sound.SE.LevelUp);
			state.EffectSkip = false;
			while(true) {
				yield return null;
				// Skipping plays Cutin at normalized time 1, which ends the loop at the next
				// check.
				if(state.EffectSkip) cutinAnim.Play("Cutin", 0, 1f);
				var animInfo = cutinAnim.GetCurrentAnimatorStateInfo(0);
				if(animInfo.normalizedTime >= 1f) break;
			}

			state.EffectSkip = false;
			// Phase three waits for a tap through UIFront.EffectSkip, then removes the effect and
			// unloads it.
			while(!state.EffectSkip) {yield return null;}
			LoginBonusManager.UI.Bar.EffectEnable(false);
			LoginBonusManager.UI.Bar.DestroyEffect();

			var unloadEffect = asset.UnloadEffect();
			while(unloadEffect.MoveNext()) yield return null;
		}
		//------------------------

		IEnumerator effect;
	}
	//------------------------

	public class ActionStandby : LoginBonusActionTask
	{
		protected sealed override string info
		{
			get {return "Standby";}
		}

		//------------------------

		protected sealed override void  OnExecute()
		{
			LoginBonusManager.UI.SetActive(false);
			LoginBonusManager.UI.Menu.SetActive(false);
			LoginBonusManager.UI.Bar.SetActive(false);
			LoginBonusManager.UI.Cutin.SetActive(false);
			LoginBonusManager.Front.SetActive(false);
			// Releases the assets and resets the data and the FSM flags, so the next run starts
			// from scratch.
			LoginBonusManager.Asset.Clear();
			LoginBonusManager.Data.Clear();
			LoginBonusManager.State.Clear();
		}

		//------------------------

		protected sealed override void OnUpdate()
		{
			// IsLoad is set by Scene.LoadStart, which LoginBonusAction calls.
			if(LoginBonusManager.Scene.IsLoad) {
				EndAction();
			}
		}
	}
}
