// Part of the game server's stand-in: the HTTP server on 127.0.0.1 that answers ApiCall's
// requests (MessagePack maps, AES-encrypted as ApiCall does it) and the asset server's paths.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;

namespace GameServer
{
	/// <summary>
	/// Start it with Start(port) (0 picks a free port); it answers until Stop(). Settings may be
	/// changed while it runs: Maintenance makes the service-status routes answer maintenance and
	/// every other route refuse with error_type "Maintenance".
	/// </summary>
	public class Server : IDisposable
	{
		public const string MsgpackContentType = "application/x-msgpack";
		public const string EncryptedContentType = "application/x-maken2";

		/// <summary>The client's cipherPassword (ApiCall.cs); register and login use its UTF-8 bytes as key.</summary>
		public string CipherPassword = "CIPHER_PASSWORD_PLACEHOLDER_0000";
		public bool Maintenance;
		public string MaintenanceMessage = "ただいまメンテナンス中です";
		/// <summary>A path prefix that MakenConfig.Api.URL carries, if any (e.g. "/api"); it is cut off.</summary>
		public string ApiPrefix = "";
		/// <summary>Where each request is reported; null keeps quiet.</summary>
		public Action<string> Log = Console.WriteLine;

		public World World { get; private set; }
		public Assets Assets { get; private set; }
		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port; } }

		HttpListener listener;
		Thread thread;

		/// <param name="seedJson">The seed's text; null reads the seed.json built into the assembly.</param>
		/// <param name="assetsDir">A folder to serve assets from; null serves the assets built in.</param>
		public Server(string seedJson = null, string assetsDir = null)
		{
			var seed = (Dictionary<string, object>)Plain.FromJson(seedJson ?? ReadResource("seed.json"));
			World = new World(seed);
			Assets = new Assets(seed, assetsDir);
		}

		/// <summary>Reads the settings a console start takes from the environment.</summary>
		public void ApplyEnvironment()
		{
			var m = Environment.GetEnvironmentVariable("MAKEN_SERVER_MAINTENANCE");
			if (!string.IsNullOrEmpty(m)) Maintenance = m != "0" && !m.Equals("false", StringComparison.OrdinalIgnoreCase);
			var password = Environment.GetEnvironmentVariable("MAKEN_SERVER_CIPHER_PASSWORD");
			if (!string.IsNullOrEmpty(password)) CipherPassword = password;
			var prefix = Environment.GetEnvironmentVariable("MAKEN_SERVER_API_PREFIX");
			if (prefix != null) ApiPrefix = prefix;
			if (Environment.GetEnvironmentVariable("MAKEN_SERVER_QUIET") == "1") Log = null;
		}

		public static string ReadResource(string name)
		{
			using (var s = typeof(Server).Assembly.GetManifestResourceStream(name))
			{
				if (s == null) throw new FileNotFoundException("resource " + name);
				using (var r = new StreamReader(s)) return r.ReadToEnd();
			}
		}

		/// <summary>Listens on 127.0.0.1 at the port (0: a free one) and returns the base URL.</summary>
		public string Start(int port = 0)
		{
			for (int attempt = 0; ; attempt++)
			{
				int p = port != 0 ? port : FreePort();
				var l = new HttpListener();
				l.Prefixes.Add("http://127.0.0.1:" + p + "/");
				l.Prefixes.Add("http://localhost:" + p + "/");
				try
				{
					l.Start();
				}
				catch (HttpListenerException) when (port == 0 && attempt < 5)
				{
					continue;
				}
				listener = l;
				Port = p;
				break;
			}
			thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
			thread.Start();
			return Url;
		}

		static int FreePort()
		{
			var t = new TcpListener(IPAddress.Loopback, 0);
			t.Start();
			int p = ((IPEndPoint)t.LocalEndpoint).Port;
			t.Stop();
			return p;
		}

		public void Stop()
		{
			var l = listener;
			listener = null;
			if (l != null)
			{
				try { l.Stop(); l.Close(); } catch (ObjectDisposedException) { }
			}
			thread?.Join(2000);
			thread = null;
		}

		public void Dispose() { Stop(); }

		void Loop()
		{
			while (listener != null)
			{
				HttpListenerContext c;
				try
				{
					c = listener.GetContext();
				}
				catch (Exception) when (listener == null || !listener.IsListening)
				{
					return;
				}
				catch (HttpListenerException)
				{
					continue;
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(c));
			}
		}

		void Serve(HttpListenerContext c)
		{
			try
			{
				var path = c.Request.Url.AbsolutePath;
				byte[] body;
				string contentType;
				if (Assets.Owns(path) || (!IsApi(path) && Assets.Has(path)))
				{
					body = Assets.Get(path, out contentType);
					Report(c.Request.HttpMethod + " " + path + " (asset, " + (body == null ? "missing" : body.Length + " bytes") + ")");
					if (body == null) { c.Response.StatusCode = 404; body = new byte[0]; contentType = "text/plain"; }
				}
				else
				{
					body = Api(c.Request, StripPrefix(path), out contentType);
				}
				c.Response.StatusCode = c.Response.StatusCode == 0 ? 200 : c.Response.StatusCode;
				c.Response.ContentType = contentType;
				c.Response.ContentLength64 = body.Length;
				c.Response.OutputStream.Write(body, 0, body.Length);
			}
			catch (Exception e)
			{
				Report("error: " + e);
				try { c.Response.StatusCode = 500; } catch (InvalidOperationException) { }
			}
			finally
			{
				try { c.Response.Close(); } catch (Exception) { }
			}
		}

		bool IsApi(string path)
		{
			var bound = new Dictionary<string, string>();
			var p = StripPrefix(path);
			foreach (var m in new[] { "GET", "POST", "PUT" })
				if (World.Find(m, p, bound) != null) return true;
			return false;
		}

		string StripPrefix(string path)
		{
			if (!string.IsNullOrEmpty(ApiPrefix) && path.StartsWith(ApiPrefix, StringComparison.Ordinal)) path = path.Substring(ApiPrefix.Length);
			return path;
		}

		void Report(string line)
		{
			Log?.Invoke("[server] " + line);
		}

		byte[] Api(HttpListenerRequest request, string path, out string contentType)
		{
			var method = request.HttpMethod.ToUpperInvariant();
			var raw = ReadAll(request.InputStream);
			bool encrypted = (request.ContentType ?? "").StartsWith(EncryptedContentType, StringComparison.OrdinalIgnoreCase)
							 || (raw.Length == 0 && (request.Headers["Accept"] ?? "").Contains(EncryptedContentType));
			var sessionId = request.Headers["X-Session"];
			Session session;
			lock (World) session = World.FindSession(sessionId);

			// The client decrypts with the session key when it holds one, else with the password key.
			byte[] key = session != null ? session.Key : Crypto.PasswordKey(CipherPassword);
			if (sessionId != null && session == null)
			{
				Report(method + " " + path + " -> SessionExpired");
				return Encode(Handlers.Error("SessionExpired", "セッションの有効期限が切れました"), false, null, out contentType);
			}
			// A GET without a session has no key on the client's side: it is answered in plain MessagePack.
			if (raw.Length == 0 && session == null) encrypted = false;

			Dictionary<string, object> req;
			try
			{
				var plain = encrypted && raw.Length > 0 ? Crypto.Decrypt(key, raw) : raw;
				req = Plain.FromMsgPack(plain) as Dictionary<string, object> ?? new Dictionary<string, object>();
			}
			catch (Exception e) when (e is CryptographicException || e is MessagePack.MessagePackSerializationException)
			{
				Report(method + " " + path + " -> unreadable body: " + e.Message);
				return Encode(Handlers.Error("InvalidRequest", "リクエストを読み取れませんでした"), false, null, out contentType);
			}

			var ctx = new Ctx { Player = session?.Player, Tables = World.Tables, Req = req };
			foreach (string q in request.QueryString.Keys)
				if (q != null) ctx.Query[q] = request.QueryString[q];
			ctx.Vars["base"] = Url;
			ctx.Vars["status_code"] = Maintenance ? 503L : 200L;
			ctx.Vars["maintenance_message"] = Maintenance ? MaintenanceMessage : "";

			var route = World.Find(method, path, ctx.Path);
			Dictionary<string, object> reply;
			if (route == null)
			{
				Report(method + " " + path + " -> no route, empty answer");
				reply = new Dictionary<string, object>();
			}
			else if (Maintenance && !route.Reply.ContainsKey("$service"))
			{
				Report(method + " " + path + " -> Maintenance");
				reply = Handlers.Error("Maintenance", MaintenanceMessage);
			}
			else
			{
				lock (World)
				{
					reply = Handlers.Apply(World, route.Reply, ctx, session)
							?? (Dictionary<string, object>)Template.Resolve(route.Reply, ctx);
				}
				Report(method + " " + path + (reply.ContainsKey("error_type") ? " -> " + reply["error_type"] : ""));
			}
			return Encode(reply, encrypted, key, out contentType);
		}

		static byte[] Encode(Dictionary<string, object> reply, bool encrypted, byte[] key, out string contentType)
		{
			var packed = Plain.ToMsgPack(reply);
			contentType = encrypted ? EncryptedContentType : MsgpackContentType;
			return encrypted ? Crypto.Encrypt(key, packed) : packed;
		}

		static byte[] ReadAll(Stream s)
		{
			using (var m = new MemoryStream())
			{
				s.CopyTo(m);
				return m.ToArray();
			}
		}
	}
}
