// The start: the host's taps for a new player in the tutorial after the stories: the quest screen's picks
// while Root is in its Tutorial state (an area, the next quest's dungeon and the quest, a deck, the entry)
// and the player's part in the tutorial's battles (the enemy, the guard, the blaze drive, the result pages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class ScenesTutorial
	{
		/// <summary>
		/// The quest screen's picks while Root shows it for the tutorial: the area listed first, a swipe to the
		/// dungeon that holds the quest marked next and a tap on that quest, a swipe to the first deck that can
		/// go on a quest, then the entry button.
		/// </summary>
		public static void Quest(Game g)
		{
			if (!Tutee()) return;
			Type scene = T("QuestEngine.QuestScene");
			Func<string, bool> at = state => g.RootState == "Tutorial" && Get<bool>(scene, "Instance.IsEnable") && Get<bool>(scene, "State.Is" + state);
			Func<Component> quest = () => ShownParts("QuestEngine.UI.QuestParts").FirstOrDefault(p => Shown(Get(p, "nextIcon")));
			Func<Component> dungeon = () => quest().GetComponentsInParent(T("QuestEngine.UI.DungeonParts"), true).First();
			Func<Component> deck = () => ShownParts("Nordatro.UI.PartySelect").Where(p => Get<bool>(p, "UserDeck.can_quest")).OrderBy(p => Get<int>(p, "UserDeck.sequence")).FirstOrDefault();
			Func<Component> area = () => ShownParts("QuestEngine.UI.AreaParts").OrderBy(p => p.transform.GetSiblingIndex()).FirstOrDefault();
			g.AddTap("the area (tutorial)", () => at("AreaList") && area() != null, () => Call(area(), "OnClick"));
			g.AddTap("a swipe to the next quest's dungeon (tutorial)", () => at("DungeonList") && quest() != null && Get<int>(scene, "Data.SelectDungeonId") != Get<int>(dungeon(), "DungeonId"),
				() => Center(dungeon().GetComponentInParent(T("QuestEngine.UI.DungeonScroll")), dungeon()));
			g.AddTap("the next quest (tutorial)", () => at("DungeonList") && quest() != null && Get<int>(scene, "Data.SelectDungeonId") == Get<int>(dungeon(), "DungeonId"),
				() => Call(quest(), "OnClick"));
			g.AddTap("a swipe to a deck that can go (tutorial)", () => at("Preparation") && deck() != null && Get<int>(scene, "Data.SelectDeckSeq") != Get<int>(deck(), "UserDeck.sequence"),
				() => Center(deck().GetComponentInParent(T("QuestEngine.UI.DeckScroll")), deck()));
			g.AddTap("the entry button (tutorial)", () => at("Preparation") && deck() != null && Get<int>(scene, "Data.SelectDeckSeq") == Get<int>(deck(), "UserDeck.sequence"),
				() => Call(Get(scene, "UI.Preparation"), "OnEntry"));
		}

		/// <summary>
		/// The player's part in a tutorial battle, as ScenesBattle.Fight plays it for the tests (which play other
		/// battles themselves): a tap on the enemy that the HP bar names, the guard held while an enemy aims, a
		/// flick of the blaze button once it is charged, a tap on each result page.
		/// </summary>
		public static void Battle(Game g)
		{
			if (!Tutee()) return;
			Type manager = T("BattleEngine.BattleManager");
			Func<bool> fight = () => Shown(Get(manager, "Instance")) && Get<bool>(manager, "SceneState.IsFight");
			Func<bool> aimed = () => ((IEnumerable)Get(manager, "Data.Wave.StrikeTroop.Enemies")).Cast<object>().Any(e => Get(e, "State") != null && Get<bool>(e, "State.LookTarget"));
			bool guarding = false;
			g.AddTap("the enemy (tutorial battle)", () => fight() && Get(manager, "UI.Root.Control.EnemyHP.Enemy.UIAdversarial") != null,
				() => Call(Get(manager, "UI.Root.Control.EnemyHP.Enemy.UIAdversarial"), "OnPointerClick", new object[] { null }), every: 60);
			g.AddTap("the guard held (tutorial battle)", () => fight() && !guarding && aimed(), () => Call(Get(manager, "UI.Root"), "GuardEnable", guarding = true), every: 5);
			g.AddTap("the guard let go (tutorial battle)", () => guarding && !(fight() && aimed()), () => Call(Get(manager, "UI.Root"), "GuardEnable", guarding = false), every: 5);
			g.AddTap("a flick of the blaze button (tutorial battle)", () => fight() && Get<bool>(manager, "UI.Root.BlazeDrive.blazeButton.enabled")
				&& (bool)Call(Get(manager, "Data.Players.MainPlayer"), "IsStrokeBlazePoint"), () =>
			{
				// Pressed, dragged well off the button (on the UI camera), released.
				var camera = (Component)Get(manager, "Instance.ui.uiCamera");
				var flick = new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(1000f, 0f) };
				flick.pointerPressRaycast = new UnityEngine.EventSystems.RaycastResult { module = camera.GetComponent<UnityEngine.EventSystems.PhysicsRaycaster>() };
				object button = Get(manager, "UI.Root.BlazeDrive.blazeButton");
				Call(button, "OnPointerDown", flick);
				Call(button, "OnDrag", flick);
				Call(button, "OnPointerUp", flick);
			}, every: 5);
			g.AddTap("the result page (tutorial battle)", () => Shown(Get(manager, "Instance")) && Get<bool>(manager, "SceneState.Result.IsTapWait"),
				() => Call(Get(manager, "UI.Root.ResultEvent"), "OnClick"), every: 5);
		}

		static bool Tutee() { return Get<bool>(T("Nordatro.GameData"), "IsTutee"); }

		/// <summary>A swipe that leaves the list centred on the part (the list's UICenterOnChild reports it).</summary>
		static void Center(Component scroll, Component part)
		{
			Call(Get(scroll, "centerOnChild"), "CenterOn", part.transform);
		}

		static IEnumerable<Component> ShownParts(string type)
		{
			return All(type).Where(Shown);
		}
	}
}
