// The start: plays Unity's part for the game's scripts. Points MakenConfig at the server, sets the data
// folder, asks for the first scene, steps frames and, on each scene load that the code asks for, builds that
// scene's objects and its flow (a state machine of the game's own tasks) with the builder registered for the
// scene's name. Where the flow waits for a player's tap, a registered tap presses the button the way the UI
// would, and says so.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;

namespace Host
{
	public class Game
	{
		/// <summary>A press of a button that the flow waits for: done when When() holds, at most once every Every frames.</summary>
		public class Tap
		{
			public string Name;
			public string Scene;
			public Func<bool> When;
			public Action Press;
			public int Every = 20;
			public int Times;
			internal int next;
		}

		class Tracked
		{
			public string Label;
			public FSMOwner Owner;
		}

		/// <summary>Puts in front of each state's tasks one that prints the state entered (and what the state before brought back).</summary>
		void Announce(string label, FSM fsm)
		{
			foreach (FSMState st in fsm.states)
			{
				if (st.actions.Count > 0 && st.actions[0] is Announcer) continue;
				string tasks = string.Join(", ", st.actions.Where(a => a != null).Select(a => a.GetType().Name));
				FSMState state = st;
				st.actions.Insert(0, new Announcer { act = () =>
				{
					if (fsm.previousState != null) Left(label, fsm.previousState.name);
					Print("[" + label + "] task " + state.name + (tasks.Length > 0 ? " (" + tasks + ")" : ""));
				} });
			}
		}

		class Announcer : Run1 { }

		public string Api { get; private set; }
		public string DataFolder { get; private set; }
		public Action<string> Log;

		/// <summary>Scene builders by scene name: each gets the game and whether the load is additive. Tests may replace or add.</summary>
		public readonly Dictionary<string, Action<Game, bool>> Builders = Scenes.Defaults();

		/// <summary>The taps the host does for the player (the current scene's and the lasting ones).</summary>
		public readonly List<Tap> Taps = new List<Tap>();

		/// <summary>Called after every frame (tests may watch here).</summary>
		public Action<Game> AfterFrame;

		/// <summary>The scenes the code asked for, in order.</summary>
		public readonly List<string> SceneLoads = new List<string>();
		public string Scene { get; private set; }
		public int Frame { get; private set; }
		public int FrameDelayMs = 1;
		public int MaxFrames = 30000;

		/// <summary>How many times the host presses "retry" on the connection error dialog before it stops.</summary>
		public int MaxRetries = 3;
		public int Retries;

		/// <summary>Set when the host gave up (retries used up); RunUntil then returns false.</summary>
		public string Stopped;

		/// <summary>Set by the home's flow once Root shows the home's top.</summary>
		public bool HomeLoaded;

		/// <summary>Chosen at the tutorial's skip question (false: play it).</summary>
		public bool SkipTutorial;

		readonly List<Tracked> tracked = new List<Tracked>();

		public Game(string api, string dataFolder, Action<string> log)
		{
			Api = api;
			DataFolder = dataFolder;
			Log = log ?? (s => { });
		}

		public void Print(string text) { Log("host: " + text); }

		/// <summary>
		/// A fresh engine, the data folder, the server's address, then the first scene (Initialize). Nothing runs
		/// until Step.
		/// </summary>
		public void Boot()
		{
			EngineHost.Reset();
			// A new launch: the game's download queue starts empty (a run before may have left requests to a server
			// that is gone, which retry for ever and hold the queue's slots).
			Kit.Set(Kit.T("WWWQueue"), "queue", new Queue<IEnumerator>());
			Directory.CreateDirectory(DataFolder);
			EngineHost.DataFolder = DataFolder;
			MakenConfig.Api.URL = Api;
			MakenConfig.Asset.URL = Api;
			// A static initialised from persistentDataPath on first use: set again now that the folder is set.
			MakenConfig.Asset.Directory = Path.Combine(Application.persistentDataPath, "assets");
			EngineHost.BuildScene = BuildScene;
			Print("data folder " + DataFolder);
			Print("api " + MakenConfig.Api.URL + ", assets " + MakenConfig.Asset.URL);
			UnityEngine.SceneManagement.SceneManager.LoadScene("Initialize");
		}

		void BuildScene(string name, bool additive)
		{
			SceneLoads.Add(name);
			Print("scene " + name + (additive ? " (additive)" : "") + " asked for, frame " + Frame);
			if (!additive)
			{
				Scene = name;
				Taps.RemoveAll(t => t.Scene != null);
			}
			Action<Game, bool> build;
			if (!Builders.TryGetValue(name, out build))
			{
				Print("scene " + name + ": no builder, left empty");
				return;
			}
			try
			{
				build(this, additive);
				// The scene's flows start within this frame: their states are announced from the start.
				foreach (Tracked t in tracked) if (t.Owner != null && t.Owner.graph != null) Announce(t.Label, t.Owner.graph);
			}
			catch (Exception e) { Print("scene " + name + " could not be built: " + e.Message); Log(e.ToString()); }
		}

		/// <summary>One frame: the engine's step, then the flow's state changes and the host's taps.</summary>
		public void Step()
		{
			EngineHost.Step();
			Frame++;
			foreach (Tracked t in tracked.ToArray())
				if (t.Owner == null) tracked.Remove(t);
				else if (t.Owner.graph != null) Announce(t.Label, t.Owner.graph);
			foreach (Tap tap in Taps.ToArray())
			{
				if (Frame < tap.next) continue;
				bool when;
				try { when = tap.When(); } catch (Exception) { when = false; }
				if (!when) continue;
				tap.next = Frame + tap.Every;
				tap.Times++;
				try
				{
					tap.Press();
					if (Stopped == null) Print("pressed " + tap.Name);
				}
				catch (Exception e) { Print("press " + tap.Name + " failed: " + e.Message); }
			}
			foreach (string url in EngineHost.TakeOpenedUrls()) Print("open url " + url);
			if (AfterFrame != null) AfterFrame(this);
			if (FrameDelayMs > 0) System.Threading.Thread.Sleep(FrameDelayMs);
		}

		/// <summary>Steps until the condition holds; false when maxFrames pass first or the host stopped.</summary>
		public bool RunUntil(Func<bool> done, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (done()) return true;
				if (Stopped != null) return false;
				Step();
			}
			return done();
		}

		/// <summary>Steps until the code has asked for the scene (and it was built); true at once if it is the current scene.</summary>
		public bool RunUntil(string sceneName, int maxFrames)
		{
			if (Scene == sceneName) return true;
			int seen = SceneLoads.Count;
			return RunUntil(() => SceneLoads.Skip(seen).Contains(sceneName), maxFrames);
		}

		/// <summary>The state of Root's scene switcher (null before Root).</summary>
		public string RootState
		{
			get { Type t = Kit.Find("Nordatro.SceneManager"); return t != null && Kit.Get(t, "HasInstance") is true ? Kit.Get<string>(t, "Instance.CurrentStateName") : null; }
		}

		/// <summary>The whole start: boot, then frames until Root shows its home (for a new player, after the tutorial).</summary>
		public bool Run()
		{
			Boot();
			bool ok = RunUntil(() => HomeLoaded, MaxFrames);
			if (ok) Print("Root reached and its home shown after " + Frame + " frames");
			else if (Stopped != null) Print("stopped: " + Stopped);
			else Print("timed out after " + Frame + " frames in scene " + Scene);
			Print("scenes: " + string.Join(" > ", SceneLoads));
			return ok;
		}

		// ---------------- for the builders ----------------

		/// <summary>Adds a tap that belongs to the current scene (dropped at the next scene load) or lasts (scene null).</summary>
		public Tap AddTap(string name, Func<bool> when, Action press, bool lasting = false, int every = 20)
		{
			var tap = new Tap { Name = name, Scene = lasting ? null : Scene, When = when, Press = press, Every = every };
			Taps.Add(tap);
			return tap;
		}

		/// <summary>
		/// Builds a state machine that runs the states in order (each one's tasks, then the next once they have
		/// ended) and gives it to the owner; the host prints each state entered.
		/// </summary>
		public FSM Flow(FSMOwner owner, string label, params (string state, ActionTask[] tasks)[] states)
		{
			FSM fsm = owner is LegacyNodeCanvas.StateMachines.FSMOwner ? new LegacyNodeCanvas.StateMachines.FSM() : new FSM();
			fsm.name = label;
			FSMState last = null;
			foreach (var s in states)
			{
				FSMState st = fsm.AddState(s.state, s.tasks);
				if (last != null) last.AddTransition(null, st);
				last = st;
			}
			owner.graph = fsm;
			tracked.Add(new Tracked { Label = label, Owner = owner });
			return fsm;
		}

		/// <summary>A condition for a transition, checked every frame.</summary>
		public static ConditionTask When(Func<bool> check) { return new Check { check = check }; }

		/// <summary>An action that runs code once and ends (the host's own bookkeeping between the game's tasks).</summary>
		public static ActionTask Do(Action act) { return new Run1 { act = act }; }

		class Check : ConditionTask
		{
			public Func<bool> check;
			protected override bool OnCheck() { return check(); }
		}

		class Run1 : ActionTask
		{
			public Action act;
			protected override void OnExecute() { act(); EndAction(); }
		}

		/// <summary>Called when a tracked flow leaves a state: prints what the state brought back.</summary>
		void Left(string label, string state)
		{
			Action<Game, string> report;
			if (Reports.TryGetValue(label + "." + state, out report) || Reports.TryGetValue(state, out report))
			{
				try { report(this, state); }
				catch (Exception e) { Print("(" + state + ": " + e.Message + ")"); }
			}
		}

		/// <summary>What to print when a flow leaves a state: by "flow.state" (e.g. "Downloader.Download") or by the state's name.</summary>
		public readonly Dictionary<string, Action<Game, string>> Reports = Scenes.DefaultReports();
	}
}
