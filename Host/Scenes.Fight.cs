// The start: the battle scene's builder (scene Battle, loaded by a quest's entry, a room's start and the area
// battle): the battle's own state machines on their owners, the fighters' and enemies' graphs on the prefabs
// that the code clones, the art that the stand-in's asset bundles lack, and the player's part for tests (Fight).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ParadoxNotion;
using UnityEngine;
using static Host.Kit;
using Status = NodeCanvas.Status;

namespace Host
{
	public static partial class ScenesBattle
	{
		const string Scene = "BattleEngine.Task.Scene.";
		const string Result = "BattleEngine.Task.Result.";

		/// <summary>
		/// The battle: load (the server's battle session for the quest, room or rival that the game data
		/// names, then the first wave's art), start (the screen reset), set up (a room's members made ready first), the opening, then the
		/// fight that the fighters' and enemies' own graphs play, until the last wave falls (the result: the
		/// outcome sent, the server's result shown page by page), the player's side falls or the time runs out
		/// (the defeat), or the player retires; then back to Root.
		/// </summary>
		public static void Battle(Game g, bool additive)
		{
			Scenes.Lasting(g);
			IconAtlas();
			Curves();
			var root = Scenes.SceneRoot("Battle");
			// The scene's objects lie deep (the result's pages, the cut-ins' parts) and its digit sprites are ten.
			int depth = MaxDepth, arrays = ArrayDepth, budget = Budget, assets = AssetArrayLength;
			MaxDepth = ArrayDepth = 12;
			Budget = 100000;
			AssetArrayLength = 10;
			Component manager;
			try { manager = Add(root, "BattleEngine.BattleManager"); }
			finally { MaxDepth = depth; ArrayDepth = arrays; Budget = budget; AssetArrayLength = assets; }
			var owner = OwnerOf((Component)Get(manager, "sceneState"));
			var friendOwner = OwnerOf((Component)Get(manager, "friendState"));
			var cheerOwner = OwnerOf((Component)Get(manager, "cheerState"));
			Rects(root);
			Stage(root, manager);
			root.AddComponent<Backstage>().g = g;

			var fsm = g.Flow(owner, "Battle",
				("Load", new[] { Action(Scene + "ActionLoad") }),
				("Start", new[] { Action(Scene + "ActionStart") }),
				("Setup", new[] { Action(Scene + "ActionSetup") }),
				("Ready", new[] { Action(Scene + "ActionReady") }),
				("Fight", new[] { Timer("Start"), Action(Scene + "ActionHelp", ("isHelp", true)), Action(Scene + "ActionFriend", ("isHelp", true)),
					Action(Scene + "ActionCounter"), Action(Scene + "ActionFight") }),
				("EnemyDead", Leave(Action(Scene + "ActionExpire", ("completeDrop", true), ("completeTorpidity", true)))),
				("Finish", new[] { Action(Scene + "ActionFinish") }),
				("NextWave", new ActionTask[] { Tree(false, Seq(Wave("ActionMotion"), Wave("ActionFade", ("type", "Close")), Wave("ActionDataSet"),
					Wave("ActionRoute"), Wave("ActionFade", ("type", "Open")), Wave("ActionBattle"))) }),
				("Result", new ActionTask[] { Tree(false, WinResult()) }),
				("End", new[] { Action(Scene + "ActionEnd") }));
			// A room's battle waits for its members first (ActionSetup sends MultiReady instead of ending).
			Then(fsm, "Setup", "MultiReady", Action(Scene + "ActionMultiReady")).AddTransition(null, fsm.GetStateWithName("Ready"));
			// The fight goes on to its end on the scene's events (SceneState.SetEvent); a next wave comes back to it.
			FSMState fight = fsm.GetStateWithName("Fight");
			fight.outConnections.Clear();
			fight.AddTransition(Key("Finish"), fsm.GetStateWithName("EnemyDead"));
			FSMState nextWave = fsm.GetStateWithName("NextWave");
			nextWave.outConnections.Clear();
			nextWave.AddTransition(null, fight);
			// The blaze drive (the main player's skill sends it) pauses the clock and comes back to the fight.
			Then(fsm, "Fight", "BlazeDrive", Timer("Pause"), Tree(false, Seq(Blaze("ActionCutinGirl", ("type", "Setup")), Blaze("ActionCamera", ("type", "Attention")),
				Blaze("ActionCharge"), Blaze("ActionGirl", ("type", "OnStage")), Blaze("ActionCutinGirl", ("type", "Effect")), Blaze("ActionEffect"),
				Blaze("ActionAttack"), Blaze("ActionSkill"), Blaze("ActionGirl", ("type", "OffStage")), Blaze("ActionCamera", ("type", "Back")),
				Blaze("ActionFinish")))).AddTransition(null, fight);
			// The wave's end: the next wave, or the last one won.
			FSMState finish = fsm.GetStateWithName("Finish");
			finish.outConnections.Clear();
			finish.AddTransition(Key("Next"), fsm.GetStateWithName("NextWave"));
			finish.AddTransition(Key("Victory"), fsm.GetStateWithName("Result"));
			// The player's side falls, or the time runs out: the loss is sent (a room fetches its result), then the defeat.
			FSMState end = fsm.GetStateWithName("End");
			FSMState lose = fsm.AddState("Lose", Tree(false, Seq(Action("BattleEngine.Task.Defeat.ActionSetup"), Action("BattleEngine.Task.Defeat.ActionSound"),
				Lost(), Action("BattleEngine.Task.Defeat.ActionFade", ("type", "Open")), Action("BattleEngine.Task.Defeat.ActionEffect"),
				Action("BattleEngine.Task.Defeat.ActionFade", ("type", "Close")))));
			lose.AddTransition(null, end);
			Then(fsm, "Fight", "Defeat", Leave(Tree(false, Sent("Lose")))).AddTransition(null, lose);
			// The time runs out: the time-up effect plays before the clock's stop, which hides the time-up cut-in.
			Then(fsm, "Fight", "TimeLimit", Tree(false, Seq(Action("BattleEngine.Task.TimeLimit.ActionPlayerStop"), Action("BattleEngine.Task.TimeLimit.ActionEnemyStop"),
				Action("BattleEngine.Task.TimeLimit.ActionEffect"), Action("BattleEngine.Task.TimeLimit.ActionOver"), Seq(Leave()), Sent("Lose")))).AddTransition(null, lose);
			// The retire menu's yes: the retire is sent, then back.
			Then(fsm, "Fight", "Retire", new[] { Action("BattleEngine.Task.Retire.ActionStart") }.Concat(Leave(Tree(false, Seq(Sent("Retire"), Lost())))).ToArray())
				.AddTransition(null, end);
			// The room's owner is gone (the retreat menu's OK): back without a result.
			Then(fsm, "Fight", "MultiRetreat", Leave(Action(Scene + "ActionMultiRetreat"))).AddTransition(null, end);

			Friends(g, friendOwner);
			Cheers(g, cheerOwner);
			Scenes.Open(root);
			// The loading tips wait for a touch once the battle is ready (unless it starts by itself).
			object front = Get(T("Nordatro.SceneFront"), "Instance");
			g.AddTap("touch on the loading tips", () => Shown(Get(front, "TipsLoading")) && Get<bool>(front, "TipsLoading.IsClose") && Get<bool>(front, "TipsLoading.IsCompleted"),
				() => Call(Get(front, "TipsLoading"), "TipsRead"));
			ScenesTutorial.Battle(g);
		}

		// ---------------- the scene's graph ----------------

		/// <summary>A condition that holds when the scene's event (BattleSendKey) comes.</summary>
		static ConditionTask Key(string key) { return Condition(Scene + "ConditionEvent", ("sendKey", key)); }

		/// <summary>A state entered from another on the scene's event of its name, running these tasks.</summary>
		static FSMState Then(FSM fsm, string from, string key, params ActionTask[] tasks)
		{
			FSMState s = fsm.AddState(key, tasks);
			fsm.GetStateWithName(from).AddTransition(Key(key), s);
			return s;
		}

		static ActionTask Timer(string type) { return Action(Scene + "ActionTimer", ("type", type)); }

		/// <summary>The tasks of a state that leaves the fight: the clock stopped, the cheers and the friends' attacks off.</summary>
		static ActionTask[] Leave(params ActionTask[] tasks)
		{
			return new[] { Timer("Stop"), Action(Scene + "ActionHelp", ("isHelp", false)), Action(Scene + "ActionFriend", ("isHelp", false)) }.Concat(tasks).ToArray();
		}

		static ActionTask Wave(string task, params (string, object)[] fields) { return Action("BattleEngine.Task.Wave." + task, fields); }
		static ActionTask Blaze(string task, params (string, object)[] fields) { return Action("BattleEngine.Task.Blaze." + task, fields); }
		static ActionTask Res(string task, params (string, object)[] fields) { return Action(Result + task, fields); }

		/// <summary>The outcome sent (FinishBattle, FinishPvpBattle, or FinishMultiBattle, which fails so that the room's result is fetched).</summary>
		static Node Sent(string type) { return Sel(Res("ActionApi", ("type", type)), Res("ActionMultiResult", ("type", type))); }

		/// <summary>The weapons lost in the battle, shown one by one (ActionInit succeeds when none is).</summary>
		static Node Lost()
		{
			string t = "BattleEngine.Task.Lost.";
			return Sel(Action(t + "ActionInit"), Seq(Until(Seq(Action(t + "ActionSetup"), Action(t + "ActionEffect"), Action(t + "ActionFinish"))), Action(t + "ActionCurtain")));
		}

		/// <summary>A result page: shown, a tap waited for, hidden; skipped when its check succeeds.</summary>
		static Node Page(string task, string paginate, params string[] steps)
		{
			var show = new List<object> { Res(task, ("type", "Show")) };
			show.AddRange(steps.Select(s => (object)Res(task, ("type", s))));
			show.Add(Res("ActionTapWait", ("paginate", paginate)));
			show.Add(Res(task, ("type", "Hide")));
			return Seq(show.ToArray());
		}

		static Node Checked(string task, object page) { return Sel(Res(task, ("type", "Check")), page); }

		/// <summary>The won battle's result (ResultState's tree): the outcome sent, the lost weapons, then each page with its tap.</summary>
		static Node WinResult()
		{
			Func<string, Node> slots = type => Seq(new[] { "Fast", "Second", "Third" }.Select(t => (object)Res("ActionStatus", ("target", t), ("type", type))).ToArray());
			return Seq(Sent("Win"), Lost(), Res("ActionFade"), Res("ActionCutin"), Res("ActionSetup"), Res("ActionWeaponList", ("type", "In")), slots("HP"),
				Res("ActionRecord", ("type", "Show")), slots("MVP"), Res("ActionVoiceMVP"), Res("ActionTapWait", ("paginate", "None")),
				Page("ActionBonus", "Bonus"),
				Page("ActionAchieve", "Achieve", "Rank", "Ruby"),
				Checked("ActionFame", Page("ActionFame", "Fame", "Fame")),
				Checked("ActionBrave", Page("ActionBrave", "None", "Charge")),
				Checked("ActionDamage", Page("ActionDamage", "None", "Count")),
				Checked("ActionCharacter", Seq(Res("ActionCharacter", ("type", "Show")), Res("ActionJob", ("target", "Fast")), Res("ActionJob", ("target", "Second")),
					Res("ActionJob", ("target", "Third")), Res("ActionTapWait", ("paginate", "Character")), Res("ActionCharacter", ("type", "Hide")), slots("BlazeUP"))),
				Checked("ActionMateria", Page("ActionMateria", "None", "Count")),
				Checked("ActionFirstItem", Res("ActionFirstItem", ("type", "Show"))),
				Checked("ActionItem", Page("ActionItem", "Item")),
				Checked("ActionWeapon", Page("ActionWeapon", "Weapon")),
				Checked("ActionMulti", Page("ActionMulti", "Multi")),
				Checked("ActionAssist", Page("ActionAssist", "Assist", "Count")),
				Res("ActionWeaponList", ("type", "Out")), Res("ActionFinish"));
		}

		// ---------------- the friends' and the cheers' graphs ----------------

		/// <summary>
		/// The room's members (FriendState): their damages polled all along (ActionApi); one that hit an enemy is
		/// set up, waited for while an enemy can take the hit, and shown attacking (ActionActuate).
		/// </summary>
		static void Friends(Game g, FSMOwner owner)
		{
			string t = "BattleEngine.Task.Friend.";
			ActionTask api = Action(t + "ActionApi");
			ActionTask idleTask = Action(t + "ActionIdle"), setupTask = Action(t + "ActionSetup"), waitTask = Action(t + "ActionWait"),
				actuateTask = Action(t + "ActionActuate"), finishTask = Action(t + "ActionFinish"), stopTask = Action(t + "ActionStop");
			var fsm = g.Flow(owner, "Friend",
				("Idle", new[] { idleTask, api }),
				("Setup", new[] { setupTask, api }),
				("Wait", new[] { waitTask, api }),
				("Actuate", new[] { actuateTask, api }),
				("Finish", new[] { finishTask, api }),
				("Stop", new[] { stopTask, api }));
			Func<string, ConditionTask> key = k => Condition(t + "ConditionEvent", ("sendKey", k));
			Action<string, ConditionTask, string> to = (from, when, target) => fsm.GetStateWithName(from).AddTransition(when, fsm.GetStateWithName(target));
			foreach (FSMState s in fsm.states) s.outConnections.Clear();
			to("Idle", key("Stop"), "Stop");
			to("Idle", Ended(idleTask), "Setup");
			to("Setup", key("Idle"), "Idle");
			to("Setup", Ended(setupTask), "Wait");
			to("Wait", key("Stop"), "Stop");
			to("Wait", key("Skip"), "Idle");
			to("Wait", Ended(waitTask), "Actuate");
			to("Actuate", Ended(actuateTask), "Finish");
			to("Finish", Ended(finishTask), "Idle");
			to("Stop", Ended(stopTask), "Idle");
		}

		/// <summary>
		/// The cheers (CheerState), on while the fight is on: the cheering users fetched, their art loaded, then a wait
		/// for the cheer to be actuated, whose part the sources lack (README), so it stops there.
		/// </summary>
		static void Cheers(Game g, FSMOwner owner)
		{
			string t = "BattleEngine.Task.Cheer.";
			var fsm = g.Flow(owner, "Cheer",
				("Stop", new[] { Action(t + "ActionStop") }),
				("Api", new[] { Action(t + "ActionApi") }),
				("Setup", new[] { Action(t + "ActionSetup") }),
				("Wait", new[] { Action(t + "ActionWait") }),
				("Finish", new[] { Action(t + "ActionFinish") }));
			FSMState stop = fsm.GetStateWithName("Stop");
			fsm.GetStateWithName("Finish").AddTransition(null, fsm.GetStateWithName("Api"));
			foreach (string s in new[] { "Api", "Wait" })
			{
				FSMState st = fsm.GetStateWithName(s);
				st.outConnections.Insert(0, new FSMConnection { sourceNode = st, targetNode = stop, condition = Condition(t + "ConditionEvent", ("sendKey", "Stop")) });
			}
		}

		// ---------------- the fighters' graphs (PlayerState), made on each clone of the scene's prefab ----------------

		/// <summary>Builds the graph of the PlayerState that it sits by, as the prefab's graph asset holds it.</summary>
		class PlayerGraph : MonoBehaviour
		{
			void Awake() { PlayerFlow((FSMOwner)Get(GetComponent(T("BattleEngine.PlayerState")), "owner")); }
		}

		/// <summary>Holds once the state's own task (its first) has ended; the tasks that run all along go on.</summary>
		static ConditionTask Done(FSMState s) { return Ended(s.actions[0]); }

		static ConditionTask Ended(ActionTask task) { return Game.When(() => !task.isRunning); }

		static ConditionTask PlayerKey(string key) { return Condition("BattleEngine.PlayerEventCondition", ("sendKey", key)); }

		/// <summary>
		/// A fighter: set up, ready, then in battle as the main player (its nested graph "Battle": wait, the chained
		/// attack, guard, the skill) or standing by; switched in and out as the main player changes; moved on
		/// between waves; down, out for good (irreversible) or stopped at the time limit; victorious at the result.
		/// Its update (PlayerConcurrentAction) runs in every state.
		/// </summary>
		static void PlayerFlow(FSMOwner owner)
		{
			string p = "BattleEngine.Player";
			ActionTask update = Action(p + "ConcurrentAction");
			var fsm = new FSM { name = "Player" };
			Func<string, ActionTask[], FSMState> state = (name, tasks) => fsm.AddState(name, tasks.Concat(new[] { update }).ToArray());
			FSMState setup = state("Setup", new[] { Action(p + "SetupAction") });
			FSMState ready = state("Ready", new[] { Action(p + "ReadyAction") });
			FSMState standby = state("Standby", new[] { Action(p + "StandbyAction") });
			FSMState switchIn = state("SwitchIn", new[] { Action(p + "SwitchAction", ("type", "Active")) });
			FSMState switchOut = state("SwitchOut", new[] { Action(p + "SwitchAction", ("type", "InActive")) });
			FSMState battle = state("Battle", new[] { Action(p + "EnterAction") });
			FSMState next = state("Next", new[] { Action(p + "NextAction") });
			FSMState move = state("Move", new[] { Action(p + "MoveAction") });
			FSMState timeLimit = state("TimeLimit", new[] { Action(p + "TimeLimit") });
			FSMState irreversible = state("Irreversible", new[] { Action(p + "IrreversibleAction") });
			FSMState down = state("Down", new[] { Action(p + "DownAction") });
			FSMState victory = state("Victory", new[] { Action(p + "VictoryAction") });
			setup.AddTransition(Done(setup), ready);
			ready.AddTransition(PlayerKey("Wait"), battle);
			ready.AddTransition(Done(ready), standby);
			standby.AddTransition(PlayerKey("Move"), move);
			standby.AddTransition(Condition(p + "AttackerCondition", ("isAttacker", true)), switchIn);
			switchIn.AddTransition(Done(switchIn), battle);
			battle.AddTransition(PlayerKey("Move"), next);
			battle.AddTransition(Condition(p + "AttackerCondition", ("isAttacker", false)), switchOut);
			switchOut.AddTransition(Done(switchOut), standby);
			next.AddTransition(Done(next), move);
			move.AddTransition(PlayerKey("Wait"), battle);
			move.AddTransition(Done(move), standby);
			timeLimit.AddTransition(PlayerKey("Wait"), battle);
			timeLimit.AddTransition(Done(timeLimit), standby);
			down.AddTransition(PlayerKey("Resurrection"), standby);
			foreach (FSMState s in new[] { setup, ready, standby, switchIn, switchOut, battle, next, move, timeLimit })
			{
				s.outConnections.InsertRange(0, new[] { (PlayerKey("Irreversible"), irreversible), (Condition(p + "IrreversibleCondition"), irreversible),
					(PlayerKey("Down"), down), (PlayerKey("TimeLimit"), timeLimit), (Condition(p + "VictoryCondition"), victory) }
					.Select(c => (Connection)new FSMConnection { sourceNode = s, targetNode = c.Item2, condition = c.Item1 }));
			}

			// In battle: wait (the attack starts itself once the wait is over), attack, guard while the guard is held, the skill.
			var inner = new Nested { name = "Battle", root = fsm };
			FSMState hold = inner.AddState("Hold", Action(p + "HoldAction"));
			FSMState wait = inner.AddState("Wait", Action(p + "WaitAction"));
			FSMState attack = inner.AddState("Attack", Action(p + "AttackAction"));
			FSMState chain = inner.AddState("Chain", Action(p + "ChainConformAction"), Action(p + "TerminationAction"));
			FSMState guard = inner.AddState("Guard", Action(p + "GuardAction"));
			FSMState skill = inner.AddState("Skill", Action(p + "SkillAction"));
			hold.AddTransition(null, wait);
			foreach (FSMState s in new[] { wait, attack }) s.AddTransition(Condition(p + "GuardCondition"), guard);
			wait.AddTransition(PlayerKey("Attack"), attack);
			wait.AddTransition(PlayerKey("Blaze"), skill);
			attack.AddTransition(PlayerKey("Wait"), wait);
			attack.AddTransition(null, chain);
			chain.AddTransition(null, wait);
			guard.AddTransition(null, wait);
			skill.AddTransition(PlayerKey("BlazeFinish"), wait);
			battle.nestedGraph = inner;
			owner.graph = fsm;
		}

		/// <summary>A graph nested in a state: its tasks' events go to the owner's graph, as NodeCanvas sends them (the state hands them down again).</summary>
		class Nested : FSM
		{
			public FSM root;
			bool down;

			public override void SendEvent(EventData data)
			{
				if (down || root == null) { base.SendEvent(data); return; }
				down = true;
				try { root.SendEvent(data); }
				finally { down = false; }
			}
		}

		// ---------------- the enemies' graphs (EnemyState) ----------------

		class EnemyGraph : MonoBehaviour
		{
			void Awake() { EnemyFlow((FSMOwner)Get(GetComponent(T("BattleEngine.EnemyState")), "owner")); }
		}

		/// <summary>
		/// An enemy: set up, stepped or slid in, then in battle (its update, and each frame its tree: the triggers of its
		/// motions run, guard points recover, and unless paused, mezzed or broken the enemy AI waits its cycle, picks an
		/// action, aims, blinks and attacks), until it dies, wins or the time runs out.
		/// </summary>
		static void EnemyFlow(FSMOwner owner)
		{
			string e = "BattleEngine.EnemyTask.";
			ActionTask update = Action(e + "ActionUpdate");
			Func<string, ConditionTask> key = k => Condition(e + "ConditionEvent", ("sendKey", k));
			Func<string, ConditionTask> attack = k => Condition(e + "ConditionAttack", ("type", k));
			var fsm = new LegacyNodeCanvas.StateMachines.FSM { name = "Enemy" };
			FSMState setup = fsm.AddState("Setup", Action(e + "ActionSetup"), update);
			FSMState stepIn = fsm.AddState("StepIn", Action(e + "ActionStepIn"), update);
			FSMState slideIn = fsm.AddState("SlideIn", Action(e + "ActionSlideIn"), update);
			FSMState battle = fsm.AddState("Battle", update, Tree(true, Seq(Action(e + "ActionTrigger"), Action(e + "ActionGuardCounter"), Action(e + "ActionGuardRecover"),
				Sel(Action(e + "ActionPause"), Action(e + "EnemyMez"), Condition(e + "ConditionBreak"),
					Sel(Action(e + "ActionAttackCounter"),
						Seq(Inv(attack("Action")), Action(e + "ActionAttackSelect"), Inv(attack("Action"))),
						Seq(Inv(attack("Target")), Action(e + "ActionAttackTarget"), Action(e + "ActionAttackNotice")),
						attack("Blink"), attack("Motion"), Action(e + "ActionAttackMotion"), Action(e + "ActionAttackFinish"))))));
			FSMState dead = fsm.AddState("Dead", Action(e + "ActionDead"));
			FSMState victory = fsm.AddState("Victory", Action(e + "ActionVictory"));
			FSMState timeLimit = fsm.AddState("TimeLimit", Action(e + "ActionTimeLimit"));
			setup.AddTransition(key("StepIn"), stepIn);
			setup.AddTransition(key("SlideIn"), slideIn);
			setup.AddTransition(Done(setup), battle);
			stepIn.AddTransition(Done(stepIn), battle);
			slideIn.AddTransition(Done(slideIn), battle);
			foreach (FSMState s in new[] { setup, stepIn, slideIn, battle })
			{
				s.outConnections.InsertRange(0, new[] { (key("Dead"), dead), (key("Victory"), victory), (Condition(e + "ConditionVictory"), victory), (key("TimeLimit"), timeLimit) }
					.Select(c => (Connection)new FSMConnection { sourceNode = s, targetNode = c.Item2, condition = c.Item1 }));
			}
			owner.graph = fsm;
		}

		// ---------------- trees ----------------

		/// <summary>
		/// A tree of tasks run as a behaviour tree runs them (the scene's trees, an enemy's thinking and the result's
		/// pages, are assets we lack): a sequence goes on while its children succeed, a selector until one does; a
		/// running task holds its place until it ends. Looping, it starts again from its root each frame.
		/// </summary>
		class TreeTask : ActionTask
		{
			public Node root;
			public bool loop;

			protected override void OnExecute() { Tick(); }
			protected override void OnUpdate() { Tick(); }
			protected override void OnStop() { root.Stop(); }

			void Tick()
			{
				Status s = root.Tick(this);
				if (s != Status.Running && !loop) EndAction(s == Status.Success);
			}
		}

		abstract class Node
		{
			public abstract Status Tick(TreeTask tree);
			public virtual void Stop() { }
		}

		/// <summary>A task: started, then updated while it runs; one that ends by itself between frames (from a coroutine) gives its end.</summary>
		class Leaf : Node
		{
			public ActionTask task;
			bool started;

			public override Status Tick(TreeTask tree)
			{
				if (started && !task.isRunning) { started = false; return (Status)Get(task, "status"); }
				Status s = task.ExecuteAction(tree.ownerSystem, tree.agent, tree.blackboard);
				started = s == Status.Running;
				return s;
			}

			public override void Stop()
			{
				if (task.isRunning) task.EndAction((bool?)null);
				started = false;
			}
		}

		class Check : Node
		{
			public ConditionTask condition;
			public override Status Tick(TreeTask tree) { return condition.CheckCondition(tree.ownerSystem, tree.agent, tree.blackboard) ? Status.Success : Status.Failure; }
		}

		/// <summary>A sequence (each child while they succeed) or a selector (each child until one succeeds).</summary>
		class Composite : Node
		{
			public Node[] children;
			public Status until;
			int at;

			public override Status Tick(TreeTask tree)
			{
				for (; at < children.Length; at++)
				{
					Status s = children[at].Tick(tree);
					if (s == Status.Running) return s;
					if (s == until) { at = 0; return s; }
				}
				at = 0;
				return until == Status.Failure ? Status.Success : Status.Failure;
			}

			public override void Stop()
			{
				if (at < children.Length) children[at].Stop();
				at = 0;
			}
		}

		class Decorator : Node
		{
			public Node child;
			public Func<Status, Status> map;
			public override Status Tick(TreeTask tree) { return map(child.Tick(tree)); }
			public override void Stop() { child.Stop(); }
		}

		static Node N(object o)
		{
			if (o is Node) return (Node)o;
			if (o is ActionTask) return new Leaf { task = (ActionTask)o };
			return new Check { condition = (ConditionTask)o };
		}

		static ActionTask Tree(bool loop, Node root) { return new TreeTask { root = root, loop = loop }; }
		static Node Seq(params object[] children) { return new Composite { children = children.Select(N).ToArray(), until = Status.Failure }; }
		static Node Sel(params object[] children) { return new Composite { children = children.Select(N).ToArray(), until = Status.Success }; }
		static Node Inv(object child) { return new Decorator { child = N(child), map = s => s == Status.Success ? Status.Failure : s == Status.Failure ? Status.Success : s }; }
		/// <summary>Runs the child again until it succeeds.</summary>
		static Node Until(object child) { return new Decorator { child = N(child), map = s => s == Status.Failure ? Status.Running : s }; }

		// ---------------- the scene's objects ----------------

		/// <summary>
		/// What the scene asset holds beyond its references: the prefabs that the code clones, with their components
		/// (the fighters' and enemies' graphs, the friends' rows, the pooled labels and gems), the blaze button wired
		/// to its event, the gems' absorbers' speeds.
		/// </summary>
		static void Stage(GameObject root, Component manager)
		{
			Component battleFsm = (Component)Get(manager, "battleFSM");
			Component player = PrefabOf(battleFsm, "playerFSM", "BattleEngine.PlayerState");
			OwnerOf(player);
			player.gameObject.AddComponent<PlayerGraph>();
			Component enemy = PrefabOf(battleFsm, "enemyFSM", "BattleEngine.EnemyState");
			OwnerOf(enemy);
			enemy.gameObject.AddComponent<EnemyGraph>();
			object field = Get(manager, "ui.canvasRoot.battle");
			// A fighter: its bone and motion on the prefab's root.
			object maker = Get(field, "fighterMaker");
			GameObject fighter = AsPrefab(new GameObject("fighterPrefab", typeof(RectTransform)));
			Component bone = fighter.AddComponent(T("Nordatro.FighterBone"));
			Set(fighter.AddComponent(T("BattleEngine.UI.Fighter")), "fighterBone", bone);
			Set(Get(maker, "fighterPrefab"), "prefab", fighter);
			// The prefabs of the enemies, the friends' rows, the route's steps and the result's rows.
			foreach (var (holder, prefab, component) in new[] { ("EnemyMaker", "adversarialPrefab", "Adversarial"), ("MultiBattle", "friendPrefab", "BattleFriend"),
				("RouteRoad", "stepPrefab", "RouteStep"), ("RouteRoad", "linePrefab", "RouteLine"), ("RewardItem", "itemPrefab", "RewardItemUnit"),
				("RewardWeapon", "weaponPrefab", "RewardWeaponUnit"), ("RewardPopup", "rewardPrefab", "PopupItem") })
				foreach (Component c in root.GetComponentsInChildren(T("BattleEngine.UI." + holder), true)) PrefabOf(c, prefab, "BattleEngine.UI." + component);
			// The parts that fade as a group.
			foreach (string group in new[] { "ui.switchResult.enemyHp", "ui.switchResult.buffStatus" })
				((Component)Get(manager, group)).gameObject.AddComponent<CanvasGroup>();
			// A background without its animation is a raw image.
			((GameObject)Get(field, "canvasBG.imagePrefab.prefab")).AddComponent<UnityEngine.UI.RawImage>();
			// The pooled damage labels (texts; a miss is an image) and gems (an image that an animator plays).
			object damage = Get(field, "damageSpawner");
			foreach (string label in new[] { "attackNormalPrefab", "attackStrongPrefab", "attackStrongRedPrefab", "attackWeakPrefab", "breakNormalPrefab",
				"breakStrongPrefab", "breakWeakPrefab", "guardPrefab", "healPrefab", "supportPrefab" })
				Label(((Component)Get(damage, label)).gameObject, typeof(UnityEngine.UI.Text));
			Label(((Component)Get(damage, "missPrefab")).gameObject, typeof(UnityEngine.UI.Image));
			object drop = Get(manager, "ui.canvasRoot.dropSpawner");
			foreach (string gem in new[] { "rubyPrefab", "sapphirePrefab" })
			{
				GameObject go = Label(((Component)Get(drop, gem)).gameObject, typeof(UnityEngine.UI.Image));
				if (go.GetComponent<Animator>() == null) go.AddComponent<Animator>();
			}
			Set(drop, "rubyAbsorbSpeed", 3000f);
			Set(drop, "sapphireAbsorbSpeed", 3000f);
			// The effect that a hit shows behind the enemy (id 0).
			GameObject zen = Label(((Component)Get(field, "effectSpawner.pool.effectZen")).gameObject, typeof(SpriteRenderer));
			if (zen.GetComponent<Animator>() == null) zen.AddComponent<Animator>();
			// The blaze button's flick sends the blaze event (CanvasRoot.BlazeEvent), as the scene wires it; the UI camera casts the touches.
			((Component)Get(manager, "ui.uiCamera")).gameObject.AddComponent<UnityEngine.EventSystems.PhysicsRaycaster>();
			object canvas = Get(manager, "ui.canvasRoot");
			((UnityEngine.Events.UnityEvent)Get(canvas, "blazeDrive.blazeButton.onAction")).AddListener(() => Call(canvas, "BlazeEvent"));
		}

		/// <summary>A pooled prefab (out of the scene) carrying the component that the code takes from its clones.</summary>
		static GameObject Label(GameObject go, Type component)
		{
			if (go.transform.parent != null) AsPrefab(go);
			if (go.GetComponent(component) == null) go.AddComponent(component);
			return go;
		}

		/// <summary>
		/// The host's part behind the scene: the art that the stand-in's asset bundles lack (their battle motions
		/// and the blaze drive are blank bundles; the battle parts' atlases, wave mask and effects load as blank ones), made as the assets hold it, put where the loads leave
		/// nothing; and the damage dealt and taken, printed as the fighters' and enemies' HP change.
		/// </summary>
		class Backstage : MonoBehaviour
		{
			public Game g;
			readonly Dictionary<object, int> hp = new Dictionary<object, int>();

			void Update()
			{
				object asset = Get(T("BattleEngine.BattleManager"), "Asset");
				if (asset == null) return;
				foreach (string motions in new[] { "playerMotionObject", "enemyMotionObject", "enemyObject" })
				{
					var d = (IDictionary<int, GameObject>)Get(asset, motions);
					foreach (int id in d.Keys.ToArray()) if (d[id] == null) d[id] = Motion(motions == "playerMotionObject");
				}
				var effects = (IDictionary)Get(asset, "effectAssets");
				if (effects.Contains(-100) && Get(asset, "blazeDrive") == null) Set(asset, "blazeDrive", Motion(false));
				Events();
				Watch();
			}

			/// <summary>
			/// The events that the scene's animation clips hold: the background's finish ends with OnNext, the blaze
			/// drive's cut-in with Finish.
			/// </summary>
			void Events()
			{
				object root = Get(T("BattleEngine.BattleManager"), "UI.Root");
				object bg = Get(root, "Battle.CanvasBG");
				if (!(bool)Get(bg, "IsNext") && Played((Animator)Get(bg, "animator"), "Finish")) Call(bg, "OnNext");
				object cutin = Get(root, "CutScene.BlazeDrive");
				if ((bool)Get(cutin, "IsPlaying") && Played((Animator)Get(cutin, "animator"), null)) Call(cutin, "Finish");
			}

			static bool Played(Animator animator, string state)
			{
				var info = animator.GetCurrentAnimatorStateInfo(0);
				return (state == null || info.IsName(state)) && info.normalizedTime >= 1f;
			}

			void Watch()
			{
				object data = Get(T("BattleEngine.BattleManager"), "Data");
				var troop = Get(data, "Wave.StrikeTroop");
				var players = Get(data, "Players.List") as IEnumerable;
				if (troop == null || players == null) return;
				foreach (object e in (IEnumerable)Get(troop, "Enemies"))
					Seen(e, int.Parse(Get(e, "Data.Hp").ToString()), "damage dealt {0} to " + Get(e, "Data.Name") + " (hp {1}/" + Get(e, "Data.HpMax") + ")");
				foreach (object p in players)
					Seen(p, (int)Get(p, "Data.Weapon.Data.Hp"), "damage taken {0} by " + Get(p, "Data.Weapon.Data.Name") + " (hp {1}/" + Get(p, "Data.Weapon.Data.HpMax") + ")");
			}

			void Seen(object who, int now, string text)
			{
				int was;
				if (hp.TryGetValue(who, out was) && now < was) g.Print(string.Format(text, was - now, now));
				hp[who] = now;
			}
		}

		/// <summary>
		/// A battle motion as its asset holds it: a bone animation with the clips that the code plays, a fighter's
		/// attacks hitting (SM_AtkHit) and its blaze too (SM_BlazeHit); its body and shadow parts, an enemy's drop point; its
		/// mesh's material (a fighter fades in and out by its colour as the fighters switch).
		/// </summary>
		static GameObject Motion(bool fighter)
		{
			var go = AsPrefab(new GameObject(fighter ? "npc_motion" : "enemy_motion"));
			var bone = go.AddComponent<SmoothMoves.BoneAnimation>();
			go.AddComponent<SkinnedMeshRenderer>().sharedMaterial = new Material((Shader)null);
			foreach (string part in new[] { "front", "front_body", "Root" }) new GameObject(part).transform.SetParent(go.transform, false);
			new GameObject("drop").transform.SetParent(go.transform.Find("Root"), false);
			Func<string, WrapMode, float, string, SmoothMoves.AnimationClipSM_Lite> clip = (name, wrap, length, hit) =>
			{
				var c = new SmoothMoves.AnimationClipSM_Lite { animationName = name, wrapMode = wrap, length = length };
				if (hit != null) c.userTriggers.Add(new SmoothMoves.UserTriggerEvent(0.5f, hit));
				return c;
			};
			bone.mAnimationClips = new[] { clip("setup", WrapMode.Once, 0.5f, null), clip("wait", WrapMode.Loop, 1f, null), clip("attack1", WrapMode.Once, 0.6f, "SM_AtkHit"),
				clip("attack2", WrapMode.Once, 0.6f, "SM_AtkHit"), clip("attack3", WrapMode.Once, 0.6f, "SM_AtkHit"), clip("attack", WrapMode.Once, 1f, "SM_AtkHit"),
				clip("guard", WrapMode.Loop, 1f, null), clip("blaze", WrapMode.Once, 1f, "SM_BlazeHit"), clip("victory", WrapMode.Once, 1f, null),
				clip("damage", WrapMode.Once, 0.3f, null), clip("dead", WrapMode.ClampForever, 1f, null) };
			bone.mMaterialSource = new[] { new Material((Shader)null) };
			return go;
		}

		/// <summary>The project's animation curves (a Resources asset that the engine's stand-in does not load): straight ones.</summary>
		static void Curves()
		{
			Type curve = T("Nordatro.Curve");
			if (Get(curve, "instance") != null) return;
			var made = ScriptableObject.CreateInstance(curve);
			foreach (var f in curve.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Where(f => f.FieldType == typeof(AnimationCurve)))
				f.SetValue(made, AnimationCurve.Linear(0f, 0f, 1f, 1f));
			Set(curve, "instance", made);
		}

		// ---------------- the player's part ----------------

		/// <summary>
		/// Plays the player's part in the battle on its own UI until the battle ends (the scene leaves Battle, or
		/// done holds): taps the enemy that the HP bar names, holds the guard (CanvasRoot.GuardEnable) while an
		/// enemy aims when guard is on, flicks the blaze button (BlazeButton) once it is charged, and taps the
		/// result's pages (ResultEvent). The fighters attack by themselves once their wait is over. False when
		/// maxFrames pass first.
		/// </summary>
		public static bool Fight(Game g, bool guard = true, Func<bool> done = null, int maxFrames = 30000)
		{
			Type manager = T("BattleEngine.BattleManager");
			string scene = g.Scene;
			bool guarding = false;
			int frame = 0;
			return g.RunUntil(() =>
			{
				if (g.Scene != scene || (done != null && done())) return true;
				if (++frame % 5 != 0 || !Shown(Get(manager, "Instance"))) return false;
				object root = Get(manager, "UI.Root");
				object state = Get(manager, "SceneState");
				if ((bool)Get(state, "IsFight"))
				{
					object target = Get(root, "Control.EnemyHP.Enemy");
					object adversarial = target != null ? Get(target, "UIAdversarial") : null;
					if (adversarial != null && frame % 60 == 0) Call(adversarial, "OnPointerClick", new object[] { null });
					bool aimed = ((IEnumerable)Get(manager, "Data.Wave.StrikeTroop.Enemies")).Cast<object>().Any(e => Get(e, "State") != null && (bool)Get(e, "State.LookTarget"));
					if (guard && aimed != guarding) Call(root, "GuardEnable", guarding = aimed);
					object button = Get(root, "BlazeDrive.blazeButton");
					if ((bool)Get(button, "enabled") && (bool)Call(Get(manager, "Data.Players.MainPlayer"), "IsStrokeBlazePoint"))
					{
						// A flick: pressed, dragged well off the button (on the UI camera), released.
						var camera = (Component)Get(manager, "Instance.ui.uiCamera");
						var flick = new UnityEngine.EventSystems.PointerEventData(null) { position = new Vector2(1000f, 0f) };
						flick.pointerPressRaycast = new UnityEngine.EventSystems.RaycastResult { module = camera.GetComponent<UnityEngine.EventSystems.PhysicsRaycaster>() };
						Call(button, "OnPointerDown", flick);
						Call(button, "OnDrag", flick);
						Call(button, "OnPointerUp", flick);
					}
				}
				if ((bool)Get(state, "Result.IsTapWait")) Call(Get(root, "ResultEvent"), "OnClick");
				return false;
			}, maxFrames);
		}
	}
}
