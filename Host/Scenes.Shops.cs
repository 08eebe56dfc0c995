// The start: the parts of the "Social" group's shops that Root holds with no scene of their own (the medal shop's
// popup, the lucky bag), and the host's helpers for the gacha's and the diamond shop's flows (the gacha's plan
// flows, the draw's art that the stand-in's bundles lack, Root's way back from the diamond shop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class ScenesShops
	{
		/// <summary>The state goes to target when the condition holds (none: once its tasks have ended); returns the state for more.</summary>
		public static FSMState To(this FSMState from, FSMState target, ConditionTask condition = null)
		{
			from.AddTransition(condition, target);
			return from;
		}

		// ---------------- Gacha ----------------

		const string GachaTask = "GachaEngine.Task.";

		/// <summary>
		/// A free or paid group's plan flow, on the state named as its graph (FreeGacha, PaymentGacha: GachaState reads the
		/// plan from it): a single draw slides the plan menu in (from the sale's maker, or from the result for a retry)
		/// until a plan is picked, a sequential one goes straight to its confirm; yes draws (the flow ends in "Drawn"),
		/// no goes back to the plan or, the group dropped, out ("Exit" to the sale, "ExitResult" to the result), as
		/// does the menu's back on the plan.
		/// </summary>
		public static FSMState GachaPlan(FSM fsm, FSMOwner owner, string type)
		{
			var sub = new FSM { name = type + "Gacha" };
			Type draw = T("GachaEngine.DrawGacha");
			Func<bool> fromResult = () => owner.previousStateName == "Result", cleared = () => !Get<bool>(draw, "Instance.IsSelected");
			Func<bool> unplanned = () => Get(draw, "Instance.PlanType").ToString() == "None";
			Func<bool, ConditionTask> chosen = invert => Condition(GachaTask + "ConditionConfirm", ("type", type), ("invert", invert));
			Func<string, ActionTask> slide = how => Action(GachaTask + "ActionPlan", ("type", how));
			FSMState entry = sub.AddState("Entry"), plan = sub.AddState("Plan", slide("SaleMove")), retry = sub.AddState("Plan", slide("ResultMove")),
				planBack = sub.AddState("PlanBack", slide("SaleBack")), retryBack = sub.AddState("PlanBack", slide("ResultBack")),
				confirm = sub.AddState("Confirm", Action(GachaTask + "ActionConfirm", ("type", type))),
				drawing = sub.AddState("Draw", Action(GachaTask + "ActionDraw", ("type", type))),
				drawn = sub.AddState("Drawn"), exit = sub.AddState("Exit"), exitResult = sub.AddState("ExitResult");
			entry.To(confirm, chosen(false)).To(retry, Game.When(fromResult)).To(plan);
			plan.To(confirm, chosen(false)).To(planBack, Game.When(cleared));
			retry.To(confirm, chosen(false)).To(retryBack, Game.When(cleared));
			planBack.To(exit);
			retryBack.To(exitResult);
			confirm.To(drawing).To(exitResult, Game.When(() => cleared() && fromResult())).To(exit, Game.When(cleared))
				.To(retry, Game.When(() => unplanned() && fromResult())).To(plan, chosen(true));
			drawing.To(drawn);
			FSMState state = fsm.AddState(sub.name);
			state.nestedGraph = sub;
			return state;
		}

		/// <summary>True while the named plan flow is in the given state.</summary>
		public static ConditionTask GachaPlanAt(FSMState plan, string at)
		{
			var sub = (FSM)plan.nestedGraph;
			return Game.When(() => sub.currentStateName == at);
		}

		/// <summary>
		/// The draw animation that the "gacha-anim" package holds (a prefab carrying its GachaAnimator), which the stand-in's
		/// blank bundles lack: put on the draw as its load would leave it (the load then keeps it, and unloads it after).
		/// </summary>
		public static ActionTask GachaArt()
		{
			return Game.Do(() =>
			{
				object draw = Get(T("GachaEngine.DrawGacha"), "Instance");
				if (Get(draw, "gachaAsset") != null) return;
				var anim = AsPrefab(new GameObject("gacha_anim", typeof(RectTransform)));
				Add(anim, "GachaEngine.GachaAnimator");
				Rects(anim);
				Set(draw, "gachaAsset", Activator.CreateInstance(T("AssetLoad.GachaEffect")));
				Set(draw, "AnimObject", anim);
			});
		}

		/// <summary>
		/// The reveal's animator controller as the scene's asset holds it, in the part that the engine's stand-in cannot
		/// tell from the calls: each weapon's closing state (NewNext, UpperNext, MaxNext) goes on to End once played;
		/// NewArrival and Maximum pick where Drop goes once played, so their change leaves Drop no sooner.
		/// </summary>
		public class RevealEnds : MonoBehaviour
		{
			public Animator animator;
			bool isNew, isMax;

			void Update()
			{
				var layers = Get(animator, "layers") as IList;
				object layer = layers != null && layers.Count > 0 ? layers[0] : null;
				string state = layer != null ? Get<string>(layer, "state") : null;
				bool picked = animator.GetBool("NewArrival") != isNew || animator.GetBool("Maximum") != isMax;
				isNew = animator.GetBool("NewArrival");
				isMax = animator.GetBool("Maximum");
				if (picked && layer != null && state == null && Get<HashSet<string>>(layer, "notStates").Contains("Drop")) animator.Play("Drop");
				if (state != null && state.EndsWith("Next") && animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f) animator.Play("End");
			}
		}

		// ---------------- Diamond shop ----------------

		/// <summary>Root's way back from the diamond shop, shown over the screen that opened it: once the store has closed, the state that Root came from.</summary>
		public static ActionTask DiamondShopBack() { return new Back(); }

		class Back : ActionTask
		{
			object from;
			bool shown;

			protected override void OnExecute()
			{
				from = Get(T("Nordatro.SceneManager"), "Instance.LastStateName");
				shown = false;
			}

			protected override void OnUpdate()
			{
				if (Get<bool>(T("PurchaseEngine.DiamondShopScene"), "Instance.IsEnable")) shown = true;
				else if (shown)
				{
					Call(Get(T("Nordatro.SceneManager"), "Instance"), "SendEvent", from);
					EndAction();
				}
			}
		}

		/// <summary>A new launch: the billing plug-in's events have no listeners yet (the store's manager binds them once, as it does in an app's life).</summary>
		public static void BillingUnbound()
		{
			foreach (var f in T("GoogleIABManager").GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		}

		// ---------------- Medal shop (part of Root) ----------------

		/// <summary>
		/// The medal shop's popup, part of Root (the gacha's menu opens it, or a banner's "…,MedalShop" link through the
		/// gacha): its views in its container, each with the buttons that its actions sit on (the top's weapon list and
		/// item list, a weapon cell's exchange, the confirm's exchange and cancel, the done page's back to the list), the
		/// title's back and close.
		/// </summary>
		public static Component MedalShop(Game g, GameObject root)
		{
			const string m = "MedalShopEngine.";
			GameObject go = Child(root, "MedalShop"), container = Child(go, "Container");
			Component scene = go.AddComponent(T(m + "MedalShopScene"));
			Set(scene, "container", container);
			Func<string, string, Component> view = (field, type) => { var v = Add(Child(container, type), m + type); Set(scene, field, v); return v; };
			Func<Component, string, Component> button = (on, action) => Add(Child(on.gameObject, action), m + action);
			Component top = view("topView", "TopView"), list = view("weaponListView", "WeaponListView"),
				confirm = view("exchangeConfirmView", "ExchangeConfirmView"), done = view("exchangeDoneView", "ExchangeDoneView");
			button(top, "ShowWeaponListAction");
			button(top, "ShowItemListAction");
			button(confirm, "ExchangeAction");
			button(confirm, "CancelExchangeAction");
			button(done, "BackToListAction");
			Set(scene, "backButton", button(container.transform, "BackButtonAction").gameObject);
			Set(scene, "closeButton", button(container.transform, "CloseButtonAction").gameObject);
			// A weapon's cell: dragged in the list's scroll view, its exchange button on it.
			Component cell = PrefabOf(list, "weaponPrefab", m + "ExchangeWeapon");
			Add(cell.gameObject, "UIDragScrollView");
			Set(button(cell, "WeaponExchangeConfirmAction"), "exchangeWeapon", cell);
			Wire(scene);
			return scene;
		}

		// ---------------- Lucky bag (part of Root) ----------------

		/// <summary>
		/// The lucky bag, part of Root (only a banner's "Scene,LuckyBag" link opens it): stand by until Root's task starts
		/// its load, load (ready at once), shown; once Root switches away, stand by again.
		/// </summary>
		public static void LuckyBag(Game g, GameObject root)
		{
			const string t = "LuckyBag.Task.";
			Component manager = Add(Child(root, "LuckyBag"), "LuckyBag.LuckyBagManager");
			var fsm = g.Flow((FSMOwner)Get(manager, "fsm.owner"), "LuckyBag",
				("Standby", new[] { Action(t + "ActionStandby") }),
				("Load", new[] { Action(t + "ActionLoad") }),
				("Show", new[] { Action(t + "ActionShow") }));
			fsm.GetStateWithName("Show").To(fsm.GetStateWithName("Standby"), Condition(t + "ConditionActive"));
		}
	}
}
