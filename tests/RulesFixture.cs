// The rule tests' one shared helper: a clean engine, the game server's stand-in, the front layer, stepping frames.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Maken.Tests
{
	static class Rules
	{
		/// <summary>A fresh engine with its data folder in a new temporary folder.</summary>
		public static void CleanEngine()
		{
			EngineHost.Reset();
			string dir = Path.Combine(Path.GetTempPath(), "maken-rules-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			EngineHost.DataFolder = dir;
		}

		/// <summary>A clean engine and the server's stand-in on a free port, the game pointed at it.</summary>
		public static GameServer.Server Server()
		{
			CleanEngine();
			var s = new GameServer.Server { Log = null };
			string url = s.Start(0);
			MakenConfig.Api.URL = url;
			MakenConfig.Asset.URL = url;
			return s;
		}

		/// <summary>The front layer (dialogs, loading overlay) built as the host builds it.</summary>
		public static Component Front()
		{
			var root = Host.Scenes.SceneRoot("SceneFront");
			Component front = Host.Kit.Add(root, typeof(Nordatro.SceneFront));
			Host.Scenes.Open(root);
			return front;
		}

		/// <summary>Steps frames of the given length until done() holds; false after maxMs of real time.</summary>
		public static bool StepUntil(Func<bool> done, float frameSeconds = 1f / 30f, int maxMs = 4000)
		{
			var clock = Stopwatch.StartNew();
			while (!done())
			{
				if (clock.ElapsedMilliseconds > maxMs) return false;
				EngineHost.Step(frameSeconds);
				Thread.Sleep(1);
			}
			return true;
		}

		/// <summary>A port on 127.0.0.1 where nothing listens.</summary>
		public static int DeadPort()
		{
			var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			l.Start();
			int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}
	}
}
