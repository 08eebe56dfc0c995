// Part of the game server's stand-in: the small template language of seed.json.
//   "$a/b#7/c"   a reference into the player's state (then the seed's tables): key a, then key b,
//                then the element of that list whose id is 7 ("#field=7" matches another field;
//                a plain number indexes the list), then key c. The value is copied and resolved.
//   "@name"      a value from the request: "@id" (and any {name} of the route path), "@q.x" (query),
//                "@req.x" (the request body), "@var.x" (set by a handler), "@now" (unix seconds).
//   "{@name}"    inside any other string (and inside references): the value as text.
//   {"$merge": "$ref", ...}  the referenced map, then the other keys over it.
//   {"$if": x, "then": a, "else": b}  a when x is set (not null, false, 0, "" or []), else b.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GameServer
{
	/// <summary>What one request sees: its player, path and query values, body and handler values.</summary>
	public class Ctx
	{
		public Player Player;
		public Dictionary<string, object> Tables = new Dictionary<string, object>();
		public Dictionary<string, string> Path = new Dictionary<string, string>();
		public Dictionary<string, string> Query = new Dictionary<string, string>();
		public Dictionary<string, object> Req = new Dictionary<string, object>();
		public Dictionary<string, object> Vars = new Dictionary<string, object>();
	}

	public static class Template
	{
		const int MaxDepth = 16;

		/// <summary>A request value the request does not carry: its key is left out of the answer.</summary>
		public static readonly object Missing = new object();

		public static object Resolve(object tpl, Ctx ctx, int depth = 0)
		{
			if (depth > MaxDepth) return null;
			switch (tpl)
			{
				case Dictionary<string, object> map when map.ContainsKey("$if"):
					return Resolve(Truthy(Resolve(map["$if"], ctx, depth + 1)) ? Plain.Get(map, "then") : Plain.Get(map, "else"), ctx, depth + 1);
				case Dictionary<string, object> map:
					var result = new Dictionary<string, object>();
					if (map.TryGetValue("$merge", out var baseRef) && Resolve(baseRef, ctx, depth + 1) is Dictionary<string, object> baseMap)
					{
						foreach (var kv in baseMap) result[kv.Key] = kv.Value;
					}
					foreach (var kv in map)
					{
						if (kv.Key.StartsWith("$")) continue;
						var value = Resolve(kv.Value, ctx, depth + 1);
						if (value != Missing) result[kv.Key] = value;
					}
					return result;
				case List<object> list:
					var l = new List<object>(list.Count);
					foreach (var i in list)
					{
						var value = Resolve(i, ctx, depth + 1);
						if (value != Missing) l.Add(value);
					}
					return l;
				case string s when s.Length > 1 && s[0] == '$':
					return Resolve(Lookup(Interpolate(s.Substring(1), ctx), ctx), ctx, depth + 1);
				case string s when s.Length > 1 && s[0] == '@':
					var param = Param(s.Substring(1), ctx, out var found);
					return found ? Plain.Copy(param) : Missing;
				case string s when s.Contains("{@"):
					return Interpolate(s, ctx);
				default:
					return tpl;
			}
		}

		/// <summary>Set: not null, false, 0, "" or an empty list.</summary>
		public static bool Truthy(object v)
		{
			return v != null && v != Missing && !(v is bool b && !b) && !(v is long n && n == 0) && !(v is string t && t.Length == 0) && !(v is List<object> l && l.Count == 0);
		}

		/// <summary>A request value by name; found is false when the request does not carry it.</summary>
		public static object Param(string name, Ctx ctx, out bool found)
		{
			found = true;
			if (name == "now") return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			if (name == "req") return ctx.Req;
			if (name.StartsWith("q."))
			{
				found = ctx.Query.TryGetValue(name.Substring(2), out var q);
				return Number(q);
			}
			if (name.StartsWith("req."))
			{
				found = ctx.Req.TryGetValue(name.Substring(4), out var r);
				return r;
			}
			if (name.StartsWith("var."))
			{
				found = ctx.Vars.TryGetValue(name.Substring(4), out var v);
				return v;
			}
			found = ctx.Path.TryGetValue(name, out var p);
			return Number(p);
		}

		static object Number(string s)
		{
			if (s == null) return null;
			return long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l) ? (object)l : s;
		}

		/// <summary>Replaces each {@name} with the value as text.</summary>
		public static string Interpolate(string s, Ctx ctx)
		{
			if (!s.Contains("{@")) return s;
			var sb = new StringBuilder();
			int i = 0;
			while (i < s.Length)
			{
				int open = s.IndexOf("{@", i, StringComparison.Ordinal);
				int close = open < 0 ? -1 : s.IndexOf('}', open);
				if (open < 0 || close < 0) { sb.Append(s, i, s.Length - i); break; }
				sb.Append(s, i, open - i);
				sb.Append(Plain.AsString(Param(s.Substring(open + 2, close - open - 2), ctx, out _)));
				i = close + 1;
			}
			return sb.ToString();
		}

		/// <summary>The stored object a reference names, not copied (callers copy or change it).</summary>
		public static object Lookup(string path, Ctx ctx)
		{
			object current = null;
			bool first = true;
			foreach (var segment in path.Split('/'))
			{
				string key = segment, select = null;
				int hash = segment.IndexOf('#');
				if (hash >= 0) { key = segment.Substring(0, hash); select = segment.Substring(hash + 1); }
				if (first)
				{
					first = false;
					if (ctx.Vars.TryGetValue(key, out var v)) current = v;
					else if (ctx.Player != null && ctx.Player.State.TryGetValue(key, out var st)) current = st;
					else ctx.Tables.TryGetValue(key, out current);
				}
				else if (key.Length > 0)
				{
					current = Step(current, key, ctx);
				}
				if (select != null) current = Select(current, select);
				current = Follow(current, ctx);
				if (current == null) return null;
			}
			return current;
		}

		// A stored "$..." string stands for the object it names.
		static object Follow(object v, Ctx ctx)
		{
			for (int hops = 0; hops < MaxDepth && v is string s && s.Length > 1 && s[0] == '$'; hops++)
			{
				v = Lookup(s.Substring(1), ctx);
			}
			return v;
		}

		static object Step(object current, string key, Ctx ctx)
		{
			if (current is Dictionary<string, object> map) return map.TryGetValue(key, out var v) ? v : null;
			if (current is List<object> list && int.TryParse(key, out var index)) return index >= 0 && index < list.Count ? list[index] : null;
			return null;
		}

		/// <summary>The element whose field (id unless named "field=value") equals the value; else the first.</summary>
		public static object Select(object current, string select)
		{
			var list = current as List<object>;
			if (list == null || list.Count == 0) return null;
			string field = "id", value = select;
			int eq = select.IndexOf('=');
			if (eq >= 0) { field = select.Substring(0, eq); value = select.Substring(eq + 1); }
			foreach (var item in list)
			{
				if (Plain.AsString(Plain.Get(item, field)) == value) return item;
			}
			return list[0];
		}

		/// <summary>The map that holds the last key of a path, and that key, for the state changes.</summary>
		public static Dictionary<string, object> Parent(string path, Ctx ctx, out string last)
		{
			path = Interpolate(path, ctx);
			int slash = path.LastIndexOf('/');
			last = slash < 0 ? path : path.Substring(slash + 1);
			if (slash < 0) return ctx.Player?.State;
			return Lookup(path.Substring(0, slash), ctx) as Dictionary<string, object>;
		}
	}
}
