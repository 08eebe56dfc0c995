// The start: builders of the home group's bonus, campaign and information screens (the random login bonus, the
// viral campaign with its login bonus and story, the information web view), each creating the screen's real root
// classes and running its real tasks in the states and on the events that its code names.
using System;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class ScenesHomeHub
	{
		/// <summary>
		/// The random login bonus (additive scene "Present"): standby until Root asks for it, receive the day's
		/// present while its art loads, show the presenter handing it over and each item received, then Home
		/// (straight Home when nothing was received); back to standby once Root switches away (ConditionStandby).
		/// The host touches the stage and closes each item as a player would.
		/// </summary>
		public static void Present(Game g, bool additive)
		{
			var root = Scenes.SceneRoot("Present");
			Component manager = Add(root, "Present.PresentManager");
			var owner = (FSMOwner)Get(manager, "state.owner");
			var fsm = g.Flow(owner, "Present",
				("Standby", new[] { Action("Present.Task.ActionStandby") }),
				("Load", new[] { Action("Present.Task.ActionLoad") }),
				("Show", new[] { Action("Present.Task.ActionShow") }));
			foreach (FSMState s in fsm.states.Skip(1)) s.AddTransition(Condition("Present.Task.ConditionStandby"), fsm.states[0]);
			object stage = Get(manager, "uiCanvas.stage"), bonus = Get(manager, "uiCanvas.bonus");
			// The stage's touch receiver shows only while the presenter plays (as in the scene).
			((GameObject)Get(stage, "receiver")).SetActive(false);
			Scenes.Open(root);
			g.AddTap("touch on the present's stage", () => owner.currentStateName == "Show" && Shown(Get(stage, "receiver")), () => Call(stage, "OnReceiver"), every: 10);
			g.AddTap("close on the present received", () => Shown(bonus) && !Get<Animator>(bonus, "animator").GetBool("IsClose"), () => Call(bonus, "Close"));
		}

		/// <summary>
		/// The viral campaign screen (part of Root): standby until Root's task starts it, then the page that the
		/// menu chose (campaigns, login bonus, story), each state entered on the event of its name
		/// (ViralCampaignSceneManager.SceneSendKey) and back to standby once Root switches away (the standby check
		/// in each state). The login bonus: receive it, its top (a touch starts the effect), the effect, the
		/// success, the reward (its popup's close receives again); with nothing received today the top goes on to
		/// the wait (the next bonus and its countdown). The story: load the player's scenarios, then parts,
		/// chapters and scenarios.
		/// </summary>
		public static void ViralCampaign(Game g, GameObject root)
		{
			Add(root, "ViralCampaignEngine.ViralCampaignScene");
			Component manager = Add(Child(root, "SceneManager"), "ViralCampaignEngine.ViralCampaignSceneManager");
			Component maker = Add(Child(root, "Maker"), "ViralCampaignEngine.ViralCampaignMaker");
			const string task = "ViralCampaignEngine.";
			foreach (var (holder, field, type) in new[] { ("campaignMaker", "campaignPrefab", "CampaignItem"), ("storyMaker", "partPrefab", "Part"),
				("storyMaker", "chapterPrefab", "Chapter"), ("storyMaker", "scenarioPrefab", "Scenario"), ("loginBonusUI.rewardPopup", "bonusPrefab", "Bonus") })
				Add((GameObject)Get(Get(maker, holder), field), task + type);
			// The buttons that no field holds: the screen's back button and the reward pop-up's close.
			Add(Child(maker.gameObject, "BackButton"), task + "BackButton");
			var popup = (Component)Get(maker, "loginBonusUI.rewardPopup");
			Component close = Add(Child(popup.gameObject, "CloseButton"), task + "LoginBonusPopupCloseButton");
			Set(close, "popupObject", popup.gameObject);
			Set(close, "bonusParent", ((Component)Get(popup, "bonusParent")).transform);
			var owner = (LegacyNodeCanvas.StateMachines.FSMOwner)Get(manager, "owner");
			Func<string, ActionTask[]> state = action => new[] { Action(task + action), Action(task + "ViralCampaignStandbyCheckAction") };
			var fsm = g.Flow(owner, "ViralCampaign", ("Standby", new[] { Action(task + "ViralCampaignStandbyAction") }));
			foreach (var (key, action) in new[] { ("CampaignDataload", "ViralCampaignDataloadAction"), ("CampaignTop", "ViralCampaignTopAction"),
				("CampaignDetail", "ViralCampaignDetailAction"), ("LoginBonusDataload", "LoginBonusDataloadAction"), ("LoginBonusTop", "LoginBonusTopAction"),
				("LoginBonusEffectStart", "LoginBonusEffectStartAction"), ("LoginBonusSuccess", "LoginBonusEffectSuccessAction"),
				("LoginBonusReward", "LoginBonusRewardAction"), ("StoryLoad", "StoryLoadAction"), ("StoryPart", "StoryPartAction"),
				("StoryChapter", "StoryChapterAction"), ("StoryScenario", "StoryScenarioAction") })
				fsm.AddState(key, state(action));
			foreach (FSMState from in fsm.states)
				foreach (FSMState to in fsm.states.Where(s => s != from))
					from.AddTransition(Condition(task + "ViralCampaignSceneCondition", ("sendKey", to.name)), to);
			FSMState wait = fsm.AddState("LoginBonusWait", state("LoginBonusWaitAction"));
			fsm.GetStateWithName("LoginBonusTop").AddTransition(Game.When(() => Get(maker, "ReceivedLoginBonus") == null), wait);
			foreach (FSMState to in fsm.states.Where(s => s != wait))
				wait.AddTransition(Condition(task + "ViralCampaignSceneCondition", ("sendKey", to.name)), to);
		}

		/// <summary>
		/// The information web view (part of Root): shown when Root switches to it (the topic's URL asked for and
		/// opened), closed by its own close button back Home. Nothing of the game sends its key (Information).
		/// </summary>
		public static void Information(Game g, GameObject root)
		{
			Component scene = Add(root, "InformationEngine.InformationScene");
			((GameObject)Get(scene, "headerObject")).SetActive(false);
		}
	}
}
