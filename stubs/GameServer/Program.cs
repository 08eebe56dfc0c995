// Part of the game server's stand-in: the console start.
//   GameServer [--port N] [--maintenance] [--assets DIR] [--seed FILE]
// The port also comes from MAKEN_SERVER_PORT (0 or none: a free port, printed); the other
// settings from MAKEN_SERVER_MAINTENANCE=1, MAKEN_SERVER_ASSETS, MAKEN_SERVER_SEED,
// MAKEN_SERVER_CIPHER_PASSWORD, MAKEN_SERVER_API_PREFIX and MAKEN_SERVER_QUIET=1.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 0;
			int.TryParse(Environment.GetEnvironmentVariable("MAKEN_SERVER_PORT"), out port);
			string assets = Environment.GetEnvironmentVariable("MAKEN_SERVER_ASSETS");
			string seedFile = Environment.GetEnvironmentVariable("MAKEN_SERVER_SEED");
			bool maintenance = false;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[++i]); break;
					case "--maintenance": maintenance = true; break;
					case "--assets": assets = args[++i]; break;
					case "--seed": seedFile = args[++i]; break;
					default:
						if (!int.TryParse(args[i], out port))
						{
							Console.Error.WriteLine("usage: GameServer [--port N] [--maintenance] [--assets DIR] [--seed FILE]");
							return 2;
						}
						break;
				}
			}

			var server = new Server(string.IsNullOrEmpty(seedFile) ? null : File.ReadAllText(seedFile),
									string.IsNullOrEmpty(assets) ? null : assets);
			server.ApplyEnvironment();
			if (maintenance) server.Maintenance = true;
			var url = server.Start(port);
			Console.WriteLine("GameServer listening on " + url + (server.Maintenance ? " (maintenance)" : ""));
			Console.Out.Flush();

			var done = new ManualResetEventSlim();
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
			done.Wait();
			server.Stop();
			return 0;
		}
	}
}
