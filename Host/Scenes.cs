// The start: the scenes' objects and flows. Unity builds each scene from an asset that we do not have;
// here each scene's builder creates the scene's real root classes (their serialized references filled as
// the editor would have them) and runs the scene's real tasks, in the order of the scene's flow, on an
// FSMOwner. All game classes are named, so that the host builds whatever part of the game compiles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static class Scenes
	{
		/// <summary>The builders of every scene that the code loads, by the scene's name: the start's, then each group's.</summary>
		public static Dictionary<string, Action<Game, bool>> Defaults()
		{
			var d = new Dictionary<string, Action<Game, bool>>
			{
				{ "Initialize", Initialize },
				{ "Title", Title },
				{ "Downloader", Downloader },
				{ "Tutorial", Tutorial },
				{ "Utage", Utage },
				{ "Root", ScenesRoot.Root },
				{ "Maintenance", Maintenance },
			};
			ScenesHome.Register(d);
			ScenesSocial.Register(d);
			ScenesWeapons.Register(d);
			ScenesBattle.Register(d);
			ScenesCollection.Register(d);
			return d;
		}

		/// <summary>A scene's root object, inactive while it is built; Open() then wakes it (Awake, OnEnable), as a loaded scene.</summary>
		public static GameObject SceneRoot(string name)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		public static void Open(GameObject root) { root.SetActive(true); }

		// ---------------- objects that last across scenes ----------------

		/// <summary>
		/// The objects that the game keeps across scene loads and finds through their singletons (the front layer
		/// with its dialogs and loading overlay, the sound managers), made once, and the host's taps on the
		/// front layer's dialogs.
		/// </summary>
		public static void Lasting(Game g)
		{
			Type frontType = Find("Nordatro.SceneFront");
			if (frontType != null && !All("Nordatro.SceneFront").Any())
			{
				var root = SceneRoot("SceneFront");
				Component front = Add(root, frontType);
				Set(front, "dontDestroyOnLoad", true);
				Open(root);
				FrontTaps(g, front);
			}
			foreach (string name in new[] { "Nordatro.SoundManager", "Nordatro.AudioManager" })
			{
				Type t = Find(name);
				if (t == null || All(name).Any()) continue;
				var root = SceneRoot("~" + t.Name);
				Component c = Add(root, t);
				// The sound manager clones its players from a prefab that carries a SoundPlayer.
				Type player = Find("Nordatro.SoundPlayer");
				var prefab = t.Name == "SoundManager" ? Get(c, "soundPlayerPrefab.prefab") as GameObject : null;
				if (player != null && prefab != null) Add(prefab, player);
				Open(root);
			}
		}

		/// <summary>The host answers the front layer's dialogs as a player would: OK, retry (a bounded number of times), yes.</summary>
		static void FrontTaps(Game g, Component front)
		{
			object confirm = Get(front, "confirmBox");
			g.AddTap("OK on the confirm dialog", () => Shown(confirm) && !Closing(confirm), () =>
			{
				string text = Get<string>(confirm, "message.text");
				g.Print("dialog: " + text);
				if (text != null && text.StartsWith("通信に失敗しました"))
				{
					g.Retries++;
					if (g.Retries > g.MaxRetries)
					{
						g.Stopped = "the server did not answer; retry pressed " + g.MaxRetries + " times";
						return;
					}
					g.Print("retry " + g.Retries + " of " + g.MaxRetries);
				}
				Call(confirm, "Close");
			}, lasting: true);
			object message = Get(front, "messageBox");
			g.AddTap("close on the message dialog", () => Shown(message) && !Closing(message), () =>
			{
				g.Print("dialog: " + Get<string>(message, "message.text"));
				Call(message, "Close");
			}, lasting: true);
			object select = Get(front, "selectBox");
			g.AddTap("yes on the select dialog", () => Shown(select) && !Closing(select), () => Call(select, "YesBtn"), lasting: true);
			object update = Get(front, "updateAlert");
			g.AddTap("(update required)", () => Shown(update), () => g.Stopped = "the server asks for a newer app version", lasting: true);
		}

		/// <summary>True once a dialog's close was asked for (its animator's IsClose is set).</summary>
		static bool Closing(object box)
		{
			var anim = Get(box, "animator") as Animator;
			return anim != null && anim.GetBool("IsClose");
		}

		// ---------------- Initialize ----------------

		public static void Initialize(Game g, bool additive)
		{
			var root = SceneRoot("Initialize");
			Add(root, "Initialize");
			Open(root);
		}

		// ---------------- Title ----------------

		/// <summary>
		/// The title: the version check (first, as it may point the asset server elsewhere), the splash, register (no stored key) or log in, terms of use, master and
		/// player data, the title's art and logos, then the start button; a login error goes to the error step. At the start
		/// button the takeover button (EventKey.Start) runs the device takeover: the attention, the code and password input,
		/// their confirmation, the request (a wrong one goes back to the input), the result (it restarts the title); each
		/// panel's cancel goes back a step. The password button runs the password panel's own flow (its blackboard's enable
		/// and register): the account's status, the confirmation, the issue (UpdateUserAccount) and its result, back to
		/// standby once the panel is left.
		/// </summary>
		public static void Title(Game g, bool additive)
		{
			Lasting(g);
			var root = SceneRoot("Title");
			Component scene = Add(root, "TitleEngine.TitleScene");
			// The title's panels that the steps open start hidden, as in the scene (the takeover's and the password's buttons show).
			foreach (string panel in new[] { "frontCanvas.userPolicy", "frontCanvas.splash", "frontCanvas.takeover.attention", "frontCanvas.takeover.changed",
				"frontCanvas.takeover.confirm", "frontCanvas.takeover.result", "frontCanvas.takeover.userInput", "frontCanvas.password.confirm", "frontCanvas.password.result" })
			{
				var c = Get(scene, panel) as Component;
				if (c != null) c.gameObject.SetActive(false);
			}
			string key = Get<string>(T("Nordatro.PersonalData"), "UUID");
			g.Print(string.IsNullOrEmpty(key) ? "no stored unique key: a new player" : "stored unique key " + key);
			var owner = (FSMOwner)Get(scene, "owner");
			Add(owner.gameObject, "TitleEngine.LoginState");
			Add(owner.gameObject, "TitleEngine.TitleState");

			ActionTask login = Action("TitleEngine.ActionLogin");
			var fsm = g.Flow(owner, "Title",
				("Startup", new[] { Action("TitleEngine.ActionStartup") }),
				("Splash", new[] { Action("TitleEngine.ActionSplashScreen", ("SplashImageId", 1)) }),
				("Register", new[] { Action("TitleEngine.ActionRegister") }),
				("Login", new[] { login }),
				("UserPolicy", new[] { Action("TitleEngine.ActionUserPolicy") }),
				("DataLoad", new[] { Action("TitleEngine.ActionDataLoad") }),
				("Download", new[] { Action("TitleEngine.ActionDownload") }),
				("LoadLogo", new[] { Action("TitleEngine.ActionLogo", ("type", "Load")) }),
				("CompanyLogo", new[] { Action("TitleEngine.ActionLogo", ("type", "Company")) }),
				("GameLogo", new[] { Action("TitleEngine.ActionLogo", ("type", "Game")) }),
				("GameStart", new[] { Action("TitleEngine.ActionGameStart") }));
			// A failed login (the server's error_reason) goes to the error step instead of the terms.
			FSMState loginState = fsm.GetStateWithName("Login");
			FSMState error = fsm.AddState("Error", Action("TitleEngine.ActionError"));
			Func<bool> failed = () => loginState.status.ToString() != "Running" && !string.IsNullOrEmpty(Get<string>(login, "loginError.value"));
			loginState.outConnections.Insert(0, new FSMConnection { sourceNode = loginState, targetNode = error, condition = Game.When(failed) });
			Takeover(fsm);
			Password(g, Get(scene, "frontCanvas.password.fsm"));
			TitleStory(fsm);
			Open(root);

			Type titleType = scene.GetType();
			g.AddTap("the splash screen (touch)", () =>
			{
				object splash = Get(titleType, "Front.Splash");
				// Once the splash has faded in (a touch before that is not counted).
				return owner.currentStateName == "Splash" && Shown(splash) && !Get<bool>(splash, "Touched") && Get<float>(splash, "image.color.a") >= 1f;
			}, () => Call(Get(titleType, "Front.Splash"), "OnClick"), every: 10);
			g.AddTap("\"agree\" on the terms of use", () => owner.currentStateName == "UserPolicy" && Shown(Get(titleType, "Front.UserPolicy")) && !Get<Animator>(titleType, "Front.UserPolicy.confirmAnim").GetBool("IsClose"),
				() => Call(Get(titleType, "Front.UserPolicy"), "ConfirmOkButton"));
			g.AddTap("(login failed)", () => owner.currentStateName == "Error",
				() => g.Stopped = "login failed: " + Get<string>(login, "loginError.value"));
			g.AddTap("the start button", () => Shown(Get(titleType, "Title.GameStart")) && owner.currentStateName == "GameStart",
				() => Call(Get(titleType, "Title.GameStart"), "OnClick"), every: 100000);
		}

		/// <summary>The title's device takeover, on the title's own flow from its start button, moved on by the panels' EventKeys.</summary>
		static void Takeover(FSM fsm)
		{
			const string task = "TitleEngine.Task.";
			Func<string, ConditionTask> on = key => Condition(task + "ConditionEvent", ("sendKey", key));
			FSMState start = fsm.GetStateWithName("GameStart");
			FSMState attention = fsm.AddState("Attention", Action(task + "ActionAttention"));
			FSMState input = fsm.AddState("Input", Action(task + "ActionInput"));
			FSMState confirm = fsm.AddState("Confirm", Action(task + "ActionConfirm"));
			FSMState api = fsm.AddState("Api", Action(task + "ActionApi"));
			FSMState result = fsm.AddState("Result", Action(task + "ActionResult"));
			start.AddTransition(on("Start"), attention);
			attention.AddTransition(on("Input"), input);
			attention.AddTransition(null, start);
			input.AddTransition(on("Confirm"), confirm);
			input.AddTransition(null, start);
			confirm.AddTransition(on("Submit"), api);
			confirm.AddTransition(null, input);
			api.AddTransition(on("Success"), result);
			api.AddTransition(on("Error"), input);
		}

		/// <summary>The title's password panel: its own flow on the panel's FSMOwner, moved on by its blackboard's enable and register.</summary>
		static void Password(Game g, object state)
		{
			var owner = (FSMOwner)Get(state, "owner");
			Func<string, ActionTask> step = type => Action("TitleEngine.Task.ActionPassword", ("type", type));
			var fsm = g.Flow(owner, "Password", ("Standby", new[] { step("Standby") }));
			FSMState standby = fsm.states[0];
			FSMState confirm = fsm.AddState("Confirm", step("Confirm"));
			FSMState register = fsm.AddState("Register", step("Register"));
			FSMState result = fsm.AddState("Result", step("Result"));
			standby.AddTransition(Game.When(() => Get<bool>(state, "Enable")), confirm);
			confirm.AddTransition(Game.When(() => Get<bool>(state, "Register")), register);
			register.AddTransition(null, result);
			foreach (FSMState s in new[] { confirm, register, result })
				s.AddTransition(Game.When(() => !Get<bool>(state, "Enable")), standby);
		}

		/// <summary>The ids of the title's page story and comic (ActionStory.StoryId, ActionComic.ComicId): placeholders, the title's graph holds them.</summary>
		public static int TitleStoryId = 1, TitleComicId = 1;

		/// <summary>
		/// The title's page story and comic (ActionStory, ActionComic: StoryManager.Show, ComicManager.Show, each ending
		/// once closed): after the logos, a player past the tutorial reads each that is not read yet, then the start button.
		/// </summary>
		static void TitleStory(FSM fsm)
		{
			FSMState logo = fsm.GetStateWithName("GameLogo"), start = fsm.GetStateWithName("GameStart");
			FSMState story = fsm.AddState("Story", Action("TitleEngine.ActionStory", ("StoryId", TitleStoryId)));
			FSMState comic = fsm.AddState("Comic", Action("TitleEngine.ActionComic", ("ComicId", TitleComicId)));
			Type data = T("Nordatro.StoryData");
			Func<FSMState, bool> ended = st => st.status.ToString() != "Running";
			Func<bool> unreadStory = () => !Get<bool>(T("Nordatro.GameData"), "IsTutee") && Call(data, "GetStoryState", TitleStoryId).ToString() != "Finished";
			Func<bool> unreadComic = () => !Get<bool>(T("Nordatro.GameData"), "IsTutee") && Call(data, "GetComicState", TitleComicId).ToString() != "Finished";
			logo.outConnections.Clear();
			logo.AddTransition(Game.When(() => ended(logo) && unreadStory()), story);
			logo.AddTransition(Game.When(() => ended(logo) && unreadComic()), comic);
			logo.AddTransition(null, start);
			story.AddTransition(Game.When(() => ended(story) && unreadComic()), comic);
			story.AddTransition(null, start);
			comic.AddTransition(null, start);
		}

		// ---------------- Downloader ----------------

		/// <summary>The asset download: set up (tips and gauge), download each file of the list, then go on (Root or the tutorial).</summary>
		public static void Downloader(Game g, bool additive)
		{
			Lasting(g);
			var root = SceneRoot("Downloader");
			Component scene = Add(root, "DownloaderEngine.DownloaderScene");
			var owner = (FSMOwner)Child(root, "FSM").AddComponent<LegacyNodeCanvas.StateMachines.FSMOwner>();
			MiniGame(g, Get(scene, "mochiCoptor") as Component);
			g.Flow(owner, "Downloader",
				("Setup", new[] { Action("DownloaderEngine.DownloaderSetupAction") }),
				("Download", new[] { Action("DownloaderEngine.DownloaderDownloadAction") }),
				("Finish", new[] { Action("DownloaderEngine.DownloaderFinishAction") }));
			Open(root);
			Type files = Find("DownloaderEngine.FileManager");
			if (files != null) g.Print("files to download: " + string.Join(", ", (IEnumerable<string>)Get(files, "Files") ?? new string[0]));
		}

		/// <summary>How long the player plays the mini game (seconds, from its start) before the finish button, once shown, is pressed.</summary>
		public static float MiniGameRound = 4f;

		/// <summary>
		/// The mini game played during the tutorial's last download: stand by until the download starts it, load its
		/// parts, play (hearts and clouds rise from their spawners); the finish button (shown once the download is done) ends a round,
		/// the result popup's cancel plays on and its OK sends the hearts caught and goes on.
		/// </summary>
		public static void MiniGame(Game g, Component manager)
		{
			if (manager == null) return;
			var owner = (FSMOwner)Get(manager, "owner");
			float played = 0f;
			// The player counts into the UI's own score popup (one popup in the scene).
			Set(Get(manager, "ui.player"), "popup", Get(manager, "ui.popup"));
			// The hearts' spawner under the game's root, cloning its heart prefab (the image that rises, and its collider).
			Component hearts = Add(Child(Get<GameObject>(manager, "rootObject"), "HeartGenerator"), "Mochicoptor.HeartGenerator");
			GameObject heart = Get<GameObject>(hearts, "heartPrefab");
			Add(heart, "Mochicoptor.Heart");
			heart.AddComponent<UnityEngine.UI.RawImage>();
			heart.AddComponent<CircleCollider2D>();
			// The clouds' spawner (the UI's), cloning its cloud prefab (the image that rises, with a cloud texture).
			GameObject cloud = Get<GameObject>(manager, "ui.cloudGenerator.cloudPrefab");
			Add(cloud, "Mochicoptor.Cloud");
			cloud.AddComponent<UnityEngine.UI.RawImage>();
			var fsm = g.Flow(owner, "MiniGame",
				("Standby", new[] { Action("Mochicoptor.MochiCoptorStandbyAction") }),
				("Load", new[] { Action("Mochicoptor.MochiCoptorLoadAction") }),
				("Playing", new[] { Action("Mochicoptor.MochiCoptorPlayingAction"), Game.Do(() => played = Time.time) }),
				("Finish", new[] { Action("Mochicoptor.MochiCoptorFinishAction") }));
			List<FSMState> states = fsm.states;
			states[2].outConnections.Clear();
			states[2].AddTransition(Condition("Mochicoptor.MochiCoptorCondition", ("sendKey", "Finish")), states[3]);
			states[3].AddTransition(Condition("Mochicoptor.MochiCoptorCondition", ("sendKey", "Playing")), states[2]);
			// The result popup's heart count starts at 0, as its label has it in the scene.
			var count = Get(manager, "ui.popup.heartCount") as UnityEngine.UI.Text;
			if (count != null && string.IsNullOrEmpty(count.text)) count.text = "0";
			g.AddTap("finish on the mini game", () => owner.currentStateName == "Playing" && Shown(Get(manager, "ui.downloadFinishButton")) && Time.time - played >= MiniGameRound,
				() => Call(Get(manager, "ui"), "OnDownloadFinishButton"));
			g.AddTap("OK on the mini game's result", () => owner.currentStateName == "Finish" && Shown(Get(manager, "ui.popup")),
				() => Call(Get(manager, "ui.popup"), "OnEnter"), every: 60);
		}

		// ---------------- Tutorial ----------------

		/// <summary>The tutorial's hub: its manager sends the new player on to the tutorial's next step (a download, a story, Root).</summary>
		public static void Tutorial(Game g, bool additive)
		{
			Lasting(g);
			var root = SceneRoot("Tutorial");
			Component manager = Add(root, "Tutorial.TutorialManager");
			Type data = Find("Nordatro.GameData");
			if (data != null) g.Print("tutorial step " + Get(data, "TuteeStep") + (Get<bool>(data, "IsTutee") ? "" : " (not a tutee)"));
			Open(root);
			object skip = Get(manager, "skipConfirm");
			g.AddTap((g.SkipTutorial ? "\"skip\"" : "\"play\"") + " on the tutorial's skip question", () => Shown(skip) && !Get<Animator>(skip, "animator").GetBool("IsClose"),
				() => Call(skip, "OnSelect", g.SkipTutorial));
		}

		// ---------------- Utage ----------------

		/// <summary>A story of the novel engine: stand by, load the scenario, start the engine, play the sheet, finish (read, go on).</summary>
		public static void Utage(Game g, bool additive)
		{
			Lasting(g);
			var root = SceneRoot("Utage");
			Component manager = Add(root, "UtageEngine.UtageSceneManager");
			var owner = (FSMOwner)Get(manager, "owner");
			var fsm = g.Flow(owner, "Utage",
				("Standby", new[] { Action("UtageEngine.UtageStandbyAction") }),
				("Setup", new[] { Action("UtageEngine.UtageSetupAction") }),
				("EngineStart", new[] { Action("UtageEngine.UtageEngineStartAction") }),
				("ScenarioStart", new[] { Action("UtageEngine.UtageScenarioStartAction") }),
				("Scenario", new[] { Action("UtageEngine.UtageScenarioAction") }),
				("Finish", new[] { Action("UtageEngine.UtageFinishAction") }));
			// Each step goes on when the manager sends the event named for the next one (SceneSendKey).
			string[] keys = { "Setup", "EngineStart", "ScenerioStart", "Scenario", "Finish" };
			List<FSMState> states = fsm.states;
			for (int i = 0; i < keys.Length; i++)
			{
				states[i].outConnections.Clear();
				states[i].AddTransition(Condition("LegacyNodeCanvas.Conditions.CheckEvent", ("eventName", keys[i])), states[i + 1]);
			}
			Open(root);
			g.Print("scenario " + Get(manager, "CurrentSheetName"));
		}

		// ---------------- Maintenance ----------------

		/// <summary>
		/// The maintenance screen: its scene class shows the server's message; the host presses reload (a bounded
		/// number of times), which goes back to the title once the server is in service again.
		/// </summary>
		public static void Maintenance(Game g, bool additive)
		{
			Lasting(g);
			var root = SceneRoot("Maintenance");
			Add(root, "MaintenanceEngine.MaintenanceScene");
			Component reload = Add(Child(root, "ReloadButton"), "MaintenanceEngine.ReloadButton");
			Open(root);
			g.Print("maintenance: " + Get(T("MaintenanceEngine.MaintenanceScene"), "ErrorMessage"));
			int presses = 0;
			g.AddTap("reload on the maintenance screen", () => true, () =>
			{
				if (++presses > g.MaxRetries) g.Stopped = "the server stays in maintenance; reload pressed " + g.MaxRetries + " times";
				else Call(reload, "OnClick");
			}, every: 90);
		}

		// ---------------- what the flows bring back ----------------

		public static Dictionary<string, Action<Game, string>> DefaultReports()
		{
			return new Dictionary<string, Action<Game, string>>
			{
				{ "Title.Startup", (g, s) => g.Print("app version " + Get(T("AppVersion"), "VersionName") + " accepted by the server (api " + MakenConfig.Api.URL + ")") },
				{ "Downloader.Download", (g, s) =>
				{
					var files = ((IEnumerable<string>)Get(T("DownloaderEngine.FileManager"), "Files") ?? new string[0]).ToList();
					var known = Get(T("Nordatro.AssetManager"), "Instance.Versions") as IDictionary;
					g.Print("downloaded " + string.Join(", ", files.Where(f => known != null && known.Contains(f)))
						+ (files.Any(f => known == null || !known.Contains(f)) ? "; not on the asset server's list: " + string.Join(", ", files.Where(f => known == null || !known.Contains(f))) : ""));
				} },
				{ "Register", (g, s) => g.Print("unique key " + Get(T("Nordatro.PersonalData"), "UUID") + ", tutorial " + (Get<bool>(T("Nordatro.GameData"), "IsTutee") ? "to do" : "done")) },
				{ "Login", (g, s) => g.Print("user id " + Get(T("TitleEngine.TitleScene"), "Data.Login.user_id") + ", user code " + Get(T("Nordatro.PersonalData"), "UserCode")) },
				{ "DataLoad", (g, s) => { MasterCounts(g); PlayerData(g); } },
				{ "Home.Load", (g, s) => { PlayerData(g); MasterCounts(g); } },
			};
		}

		/// <summary>Prints the row count of each table of Nordatro.MasterData.</summary>
		public static void MasterCounts(Game g)
		{
			Type t = T("Nordatro.MasterData");
			var parts = new List<string>();
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				var c = f.GetValue(null) as ICollection;
				if (c != null && f.Name.IndexOf('<') < 0) parts.Add(f.Name + " " + c.Count);
			}
			g.Print("master data version " + Get(t, "Version") + ": " + string.Join(", ", parts));
		}

		static void PlayerData(Game g)
		{
			Type u = T("Menu.UserManager");
			g.Print("player " + Get(u, "playerName") + " (user id " + Get(u, "userId") + ")");
		}
	}
}
