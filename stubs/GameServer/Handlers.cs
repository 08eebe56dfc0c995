// Part of the game server's stand-in: the state changes a route asks for in seed.json
// ("$do" names one of the handlers below; "$set", "$add", "$sub", "$push" and "$remove" are
// generic), run before the route's reply is rendered. No game rules: plain bookkeeping.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public static partial class Handlers
	{
		/// <summary>A handler may answer an error map instead of the route's reply; null goes on.</summary>
		public delegate Dictionary<string, object> Handler(World world, Ctx ctx, Session session);

		public static readonly Dictionary<string, Handler> Named = new Dictionary<string, Handler>
		{
			["register"] = Register,
			["login"] = Login,
			["takeover"] = Takeover,
			["user_account"] = UserAccount,
			["decks_update"] = DecksUpdate,
			["battle_finish"] = BattleFinish,
			["gifts_receive"] = GiftsReceive,
			["use_item"] = UseItem,
			["depot"] = Depot,
			["user"] = User,
			["room_damages"] = RoomDamages,
			["hunt_start"] = HuntStart,
			["hunt_times"] = HuntTimes,
			["hunt_result"] = HuntResult,
			["open_event_area"] = OpenEventArea,
			["mini_mission_receive"] = MiniMissionReceive,
			["gacha_draw"] = ShopHandlers.GachaDraw,
			["slot_draw"] = ShopHandlers.SlotDraw,
			["serial_use"] = ShopHandlers.SerialUse,
			["shop_buy"] = ShopHandlers.ShopBuy,
			["buy_picture"] = ShopHandlers.BuyPicture,
			["medal_buy"] = ShopHandlers.MedalBuy,
			["vote"] = ShopHandlers.Vote,
			["compose_item"] = ComposeItem,
			["reinforce"] = Reinforce,
			["evolve"] = Evolve,
			["docks"] = Docks,
			["repair_confirm"] = RepairConfirm,
			["repair"] = Repair,
			["dock_open_confirm"] = DockOpenConfirm,
			["dock_open"] = DockOpen,
			["supply"] = Supply,
			["equip_material"] = EquipMaterial,
			["remove_material"] = RemoveMaterial,
			["remove_all_materials"] = RemoveAllMaterials,
			["material_recipes"] = MaterialRecipes,
			["compose_material"] = ComposeMaterial,
			["fuse_materials"] = FuseMaterials,
			["pattern_update"] = PatternUpdate,
			["pattern_unlock_confirm"] = PatternUnlockConfirm,
			["pattern_unlock"] = PatternUnlock,
			["room_create"] = RoomCreate,
			["room_search"] = RoomSearch,
			["room_enter"] = RoomEnter,
			["room_quit"] = RoomQuit,
			["room_stamp"] = RoomStamp,
			["guild_create"] = GuildCreate,
			["guild_join"] = GuildJoin,
			["guild_leave"] = GuildLeave,
			["guild_view"] = GuildView,
			["guild_role"] = GuildRole,
			["guild_accept"] = GuildAccept,
			["guild_invite"] = GuildInvite,
			["guild_invite_accept"] = GuildInviteAccept,
			["messages_world"] = Messages(ctx => "world:1"),
			["messages_area"] = Messages(ctx => "area:" + ctx.Path["id"]),
			["messages_sally"] = Messages(ctx => "sally:" + ctx.Path["id"]),
			["messages_guild"] = Messages(ctx => "guild:" + ctx.Path["id"]),
			["messages_private"] = Messages(ctx => "private"),
			["messages_serial"] = Messages(ctx => "serial"),
			["messages_question"] = Messages(ctx => "question"),
		};

		public static Dictionary<string, object> Error(string type, string message)
		{
			return Plain.Map("error_type", type, "error_message", message);
		}

		/// <summary>Runs the route's state changes in a fixed order; an error map stops them.</summary>
		public static Dictionary<string, object> Apply(World world, Dictionary<string, object> route, Ctx ctx, Session session)
		{
			// "serial" is always at hand for new ids.
			ctx.Vars["serial"] = world.NextSerial();
			if (route.TryGetValue("$do", out var todo))
			{
				foreach (var name in todo is List<object> l ? l.Select(Plain.AsString) : new[] { Plain.AsString(todo) })
				{
					if (!Named.TryGetValue(name, out var h)) throw new InvalidOperationException("no handler " + name);
					// A request without a session has no player to change (only these three make or find one).
					if (ctx.Player == null && name != "register" && name != "login" && name != "takeover")
						return Error("SessionExpired", "セッションがありません");
					var err = h(world, ctx, session);
					if (err != null) return err;
				}
			}
			if (ctx.Player == null) return null;
			// "$when": a value of the player's record; the changes below are made only while it is set ("@var.when" tells the reply).
			if (route.TryGetValue("$when", out var when))
			{
				bool on = Template.Truthy(Template.Resolve(when, ctx));
				ctx.Vars["when"] = on;
				if (!on) return null;
			}
			foreach (var kv in Ops(route, "$set")) Set(ctx, kv.Key, kv.Value);
			foreach (var kv in Ops(route, "$add")) Add(ctx, kv.Key, kv.Value, 1);
			foreach (var kv in Ops(route, "$sub")) Add(ctx, kv.Key, kv.Value, -1);
			foreach (var kv in Ops(route, "$push")) Push(ctx, kv.Key, kv.Value);
			foreach (var kv in Ops(route, "$remove")) Remove(ctx, kv.Key, kv.Value);
			return null;
		}

		static IEnumerable<KeyValuePair<string, object>> Ops(Dictionary<string, object> route, string op)
		{
			return route.TryGetValue(op, out var v) && v is Dictionary<string, object> m ? m : Enumerable.Empty<KeyValuePair<string, object>>();
		}

		// A "@x" value that the request does not carry leaves the state as it is.
		static bool Value(object tpl, Ctx ctx, out object value)
		{
			if (tpl is string s && s.Length > 1 && s[0] == '@')
			{
				value = Template.Param(s.Substring(1), ctx, out var found);
				return found;
			}
			if (tpl is string lit && lit.StartsWith("="))
			{
				value = Template.Interpolate(lit.Substring(1), ctx);
				return true;
			}
			value = Template.Resolve(tpl, ctx);
			return true;
		}

		static void Set(Ctx ctx, string path, object tpl)
		{
			if (!Value(tpl, ctx, out var value)) return;
			var parent = Template.Parent(path, ctx, out var key);
			if (parent != null) parent[key] = value;
		}

		static void Add(Ctx ctx, string path, object tpl, int sign)
		{
			if (!Value(tpl, ctx, out var value)) return;
			var parent = Template.Parent(path, ctx, out var key);
			if (parent == null) return;
			parent.TryGetValue(key, out var current);
			if (current is double d) parent[key] = d + sign * Convert.ToDouble(value ?? 0d);
			else parent[key] = Plain.AsLong(current) + sign * Plain.AsLong(value);
		}

		static void Push(Ctx ctx, string path, object tpl)
		{
			if (!Value(tpl, ctx, out var value)) return;
			var parent = Template.Parent(path, ctx, out var key);
			if (parent == null) return;
			if (!(parent.TryGetValue(key, out var current) && current is List<object> list))
			{
				list = new List<object>();
				parent[key] = list;
			}
			list.Add(value);
		}

		static void Remove(Ctx ctx, string path, object tpl)
		{
			if (!Value(tpl, ctx, out var value)) return;
			var parent = Template.Parent(path, ctx, out var key);
			if (parent == null || !(parent.TryGetValue(key, out var current) && current is List<object> list)) return;
			var ids = new HashSet<string>((value is List<object> l ? l : new List<object> { value }).Select(Plain.AsString));
			int removed = list.RemoveAll(i => ids.Contains(Plain.AsString(Plain.Get(i, "id"))));
			ctx.Vars["removed"] = (long)removed;
		}

		// ---- named handlers ----

		static Dictionary<string, object> Register(World world, Ctx ctx, Session session)
		{
			var key = Plain.AsString(Plain.Get(ctx.Req, "unique_key"));
			ctx.Player = world.ByKey(key) ?? world.Register(key);
			return null;
		}

		static Dictionary<string, object> Login(World world, Ctx ctx, Session session)
		{
			var key = Plain.AsString(Plain.Get(ctx.Req, "unique_key"));
			if (string.IsNullOrEmpty(key)) return Error("InvalidParameter", "unique_key がありません");
			// A key the server has not seen (it was restarted) is registered on the spot.
			ctx.Player = world.ByKey(key) ?? world.Register(key);
			var s = world.NewSession(ctx.Player);
			ctx.Vars["session_id"] = s.Id;
			ctx.Vars["encryption_key"] = Convert.ToBase64String(s.Key);
			ctx.Vars["new_session"] = s;
			return null;
		}

		static Dictionary<string, object> UserAccount(World world, Ctx ctx, Session session)
		{
			// A new password each time: the one issued before stops working.
			var me = ctx.Player.Me;
			me["password"] = Guid.NewGuid().ToString("N").Substring(0, 8);
			me["account_present"] = true;
			return null;
		}

		static Dictionary<string, object> Takeover(World world, Ctx ctx, Session session)
		{
			// The code as the game shows it (grouped by commas) or without its commas.
			var code = Plain.AsString(Plain.Get(ctx.Req, "user_code"))?.Replace(",", "");
			var password = Plain.AsString(Plain.Get(ctx.Req, "password"));
			var target = world.ByCode(code);
			bool ok = target != null && !string.IsNullOrEmpty(password) && Plain.AsString(Plain.Get(target.Me, "password")) == password;
			if (ok && ctx.Player != null)
			{
				// This device's key now logs in as the taken-over player.
				world.Rebind(ctx.Player.UniqueKey, target);
			}
			ctx.Vars["result"] = ok;
			return null;
		}

		static Dictionary<string, object> DecksUpdate(World world, Ctx ctx, Session session)
		{
			if (!(Plain.Get(ctx.Req, "user_decks") is List<object> decks)) return null;
			var stored = ctx.Player.State.TryGetValue("user_decks", out var v) ? v as List<object> : null;
			if (stored == null) return null;
			foreach (var d in decks)
			{
				var type = Plain.AsLong(Plain.Get(d, "deck_type"));
				var seq = Plain.AsLong(Plain.Get(d, "sequence"));
				var deck = stored.OfType<Dictionary<string, object>>().FirstOrDefault(x =>
					Plain.AsLong(Plain.Get(x, "deck_type")) == type && Plain.AsLong(Plain.Get(x, "sequence")) == seq);
				if (deck == null) continue;
				deck["user_jobs"] = Members(d, "user_job_id", "user_jobs");
				deck["user_weapons"] = Members(d, "user_weapon_id", "user_weapons");
				// A deck with no weapons cannot go on a quest.
				deck["can_quest"] = ((List<object>)deck["user_weapons"]).Count > 0;
			}
			return null;
		}

		// The deck holds references to the player's own entries, so later changes show in it.
		static List<object> Members(object deck, string field, string list)
		{
			var result = new List<object>();
			for (int i = 1; i <= 3; i++)
			{
				var id = Plain.AsLong(Plain.Get(deck, field + i));
				if (id != 0) result.Add("$" + list + "#" + id);
			}
			return result;
		}

		/// <summary>
		/// A room member's damages (update_damages): the member's entries in the room's record are replaced by the
		/// damages sent, one entry an enemy (user_id, quest_wave_enemy_id, value); the reply lists every member's.
		/// </summary>
		static Dictionary<string, object> RoomDamages(World world, Ctx ctx, Session session)
		{
			if (!(RoomOf(ctx, ctx.Path.TryGetValue("id", out var id) ? id : null) is Dictionary<string, object> room)) return null;
			var all = Plain.Get(room, "damages") as List<object> ?? new List<object>();
			var me = Plain.AsLong(Plain.Get(ctx.Player.Me, "id"));
			all.RemoveAll(d => Plain.AsLong(Plain.Get(d, "user_id")) == me);
			foreach (var d in Plain.Get(ctx.Req, "damages") as List<object> ?? new List<object>())
				all.Add(Plain.Map("user_id", me, "quest_wave_enemy_id", Plain.Get(d, "quest_wave_enemy_id"), "value", Plain.Get(d, "damage")));
			room["damages"] = all;
			return null;
		}

		// ---- rooms: the open rooms that the player sees ("rooms"), each with its members; "room": the one the player is in ----

		const int RoomLimit = 4;
		const string MeInRoom = "$player";

		static List<object> Rooms(Ctx ctx)
		{
			if (!(Plain.Get(ctx.Player.State, "rooms") is List<object> rooms)) ctx.Player.State["rooms"] = rooms = new List<object>();
			return rooms;
		}

		static Dictionary<string, object> RoomOf(Ctx ctx, string id)
		{
			return Rooms(ctx).OfType<Dictionary<string, object>>().FirstOrDefault(r => Plain.AsString(Plain.Get(r, "id")) == id);
		}

		static List<object> Members(Dictionary<string, object> room)
		{
			if (!(Plain.Get(room, "members") is List<object> members)) room["members"] = members = new List<object>();
			return members;
		}

		static bool IsMe(object member) { return Plain.AsString(Plain.Get(member, "$merge")) == MeInRoom; }

		/// <summary>Joins the room (a member entry: the player, with the stamp shown), and it becomes the player's room.</summary>
		static void Join(Ctx ctx, Dictionary<string, object> room)
		{
			var members = Members(room);
			if (!members.Any(IsMe)) members.Add(Plain.Map("$merge", MeInRoom, "stamp_texture_id", 0L, "is_guild_member", false));
			room["member_count"] = (long)members.Count;
			ctx.Player.State["room"] = "$rooms#" + Plain.AsString(room["id"]);
		}

		/// <summary>CreateRoom: a new room of the quest asked for, the player its owner and first member, open for others.</summary>
		static Dictionary<string, object> RoomCreate(World world, Ctx ctx, Session session)
		{
			var id = ctx.Vars["serial"];
			var room = Plain.Map("id", id, "quest_id", Plain.Get(ctx.Req, "quest_id"), "difficulty", Plain.Get(ctx.Req, "difficulty"), "limited", Plain.Get(ctx.Req, "limited"),
				"category", Plain.Get(ctx.Req, "category"), "number", Plain.AsLong(id).ToString("D5"), "status", "Matching", "room_reload_interval", 3L,
				"area", "$areas#1", "quest", "$quests#" + Plain.AsString(Plain.Get(ctx.Req, "quest_id")), "owner_user", "$player", "members", new List<object>());
			Rooms(ctx).Add(room);
			Join(ctx, room);
			return null;
		}

		/// <summary>SearchRoom: the open room of that number (result Entered, its id for the reply), NotFound, or Full.</summary>
		static Dictionary<string, object> RoomSearch(World world, Ctx ctx, Session session)
		{
			var number = Plain.AsString(Plain.Get(ctx.Req, "number"));
			var room = Rooms(ctx).OfType<Dictionary<string, object>>().FirstOrDefault(r => Plain.AsString(Plain.Get(r, "number")) == number);
			if (room == null) ctx.Vars["result"] = "NotFound";
			else if (Members(room).Count >= RoomLimit && !Members(room).Any(IsMe)) ctx.Vars["result"] = "Full";
			else
			{
				ctx.Vars["result"] = "Entered";
				ctx.Vars["room_id"] = room["id"];
			}
			return null;
		}

		/// <summary>EnterRoom: the player joins the room (the reply is the room; a full one answers status Full, an unknown one NotFound).</summary>
		static Dictionary<string, object> RoomEnter(World world, Ctx ctx, Session session)
		{
			var room = RoomOf(ctx, ctx.Path.TryGetValue("id", out var id) ? id : null);
			if (room == null) return Plain.Map("status", "NotFound", "room", Plain.Map("status", "NotFound"));
			if (Members(room).Count >= RoomLimit && !Members(room).Any(IsMe)) return Plain.Map("status", "Full", "room", Plain.Map("status", "Full"));
			Join(ctx, room);
			return null;
		}

		/// <summary>QuitRoom: the player leaves the room (an owner's leaving closes it).</summary>
		static Dictionary<string, object> RoomQuit(World world, Ctx ctx, Session session)
		{
			var room = RoomOf(ctx, ctx.Path.TryGetValue("id", out var id) ? id : null);
			if (room == null) return null;
			Members(room).RemoveAll(IsMe);
			room["member_count"] = (long)Members(room).Count;
			if (Plain.AsString(Plain.Get(room, "owner_user")) == MeInRoom) Rooms(ctx).Remove(room);
			ctx.Player.State["room"] = null;
			return null;
		}

		/// <summary>UpdateRoomStamp: the player's member entry shows the stamp's texture.</summary>
		static Dictionary<string, object> RoomStamp(World world, Ctx ctx, Session session)
		{
			var room = RoomOf(ctx, ctx.Path.TryGetValue("id", out var id) ? id : null);
			var stampId = Plain.AsString(Plain.Get(ctx.Req, "stamp_id"));
			var stamp = (Template.Lookup("room_stamps", ctx) as List<object> ?? new List<object>()).FirstOrDefault(s => Plain.AsString(Plain.Get(s, "id")) == stampId);
			var me = room == null ? null : Members(room).FirstOrDefault(IsMe) as Dictionary<string, object>;
			if (me != null && stamp != null) me["stamp_texture_id"] = Plain.Get(stamp, "texture_id");
			return null;
		}

		// ---- guilds: the guilds that the player sees ("guilds"), their members ("guild_users", one entry a member with
		// its guild_id, member_id and role), the join requests and the invites sent; "player/guild": a reference to the
		// player's guild. (member_id: a state list's user_id is the registered player's own.) ----

		const string RoleMaster = "$guild_roles#1", RoleMember = "$guild_roles#3";

		static List<object> StateList(Ctx ctx, string key)
		{
			if (!(Plain.Get(ctx.Player.State, key) is List<object> list)) ctx.Player.State[key] = list = new List<object>();
			return list;
		}

		static IEnumerable<Dictionary<string, object>> Of(Ctx ctx, string key, object guildId)
		{
			return StateList(ctx, key).OfType<Dictionary<string, object>>().Where(e => Plain.AsString(Plain.Get(e, "guild_id")) == Plain.AsString(guildId)).ToList();
		}

		static long Me(Ctx ctx) { return Plain.AsLong(Plain.Get(ctx.Player.Me, "id")); }

		/// <summary>The guild that the path names, else the player's own (its id), or null.</summary>
		static string GuildId(Ctx ctx)
		{
			if (ctx.Path.TryGetValue("id", out var id)) return id;
			var mine = Plain.AsString(Plain.Get(ctx.Player.Me, "guild"));
			return mine != null && mine.StartsWith("$guilds#") ? mine.Substring("$guilds#".Length) : null;
		}

		static Dictionary<string, object> GuildOf(Ctx ctx, string id)
		{
			return StateList(ctx, "guilds").OfType<Dictionary<string, object>>().FirstOrDefault(g => Plain.AsString(Plain.Get(g, "id")) == id);
		}

		/// <summary>The user joins the guild as a member of the role given, and it becomes the player's guild when the user is the player.</summary>
		static void Enter(Ctx ctx, Dictionary<string, object> guild, object userId, string user, string role)
		{
			var id = guild["id"];
			if (!Of(ctx, "guild_users", id).Any(u => Plain.AsString(u["member_id"]) == Plain.AsString(userId)))
				StateList(ctx, "guild_users").Add(Plain.Map("guild_id", id, "member_id", userId, "contribution", 0L, "contribution_rank", 1L, "belonging_day_count", 1L, "user", user, "guild_role", role));
			guild["member_count"] = (long)Of(ctx, "guild_users", id).Count();
			StateList(ctx, "guild_join_requests").RemoveAll(r => Plain.AsString(Plain.Get(r, "member_id")) == Plain.AsString(userId));
			if (user == "$player") ctx.Player.Me["guild"] = "$guilds#" + Plain.AsString(id);
		}

		/// <summary>CreateGuild: a new guild of the name, plans and join type asked for, the player its master.</summary>
		static Dictionary<string, object> GuildCreate(World world, Ctx ctx, Session session)
		{
			var guild = Plain.Map("$merge", "$guild_base", "id", ctx.Vars["serial"], "name", Plain.Get(ctx.Req, "name"), "description", Plain.Get(ctx.Req, "description"),
				"plan_type", Plain.Get(ctx.Req, "plan_type"), "join_type", Plain.Get(ctx.Req, "join_type"), "master_user_id", Me(ctx), "master_user_name", Plain.Get(ctx.Player.Me, "name"));
			StateList(ctx, "guilds").Add(guild);
			Enter(ctx, guild, Me(ctx), "$player", RoleMaster);
			return null;
		}

		/// <summary>JoinGuild: a guild that takes anyone (join_type 1) makes the player a member; another one records the player's join request.</summary>
		static Dictionary<string, object> GuildJoin(World world, Ctx ctx, Session session)
		{
			var guild = GuildOf(ctx, GuildId(ctx));
			if (guild == null) return Plain.Map("error_message", "ギルドが見つかりません");
			if (Plain.AsLong(Plain.Get(guild, "join_type")) == 1)
			{
				Enter(ctx, guild, Me(ctx), "$player", RoleMember);
				ctx.Vars["message"] = "加入しました";
			}
			else
			{
				StateList(ctx, "guild_join_requests").Add(Plain.Map("guild_id", guild["id"], "member_id", Me(ctx), "user", "$player", "guild", "$guilds#" + Plain.AsString(guild["id"])));
				ctx.Vars["message"] = "加入申請しました";
			}
			return null;
		}

		/// <summary>
		/// LeaveGuild: the player is no member of the guild any more (the last member's leaving disbands it); a master's
		/// leave is refused while other members remain, with the message that the client's settings show for it; a guild
		/// that is gone answers an error_message, as the join does.
		/// </summary>
		static Dictionary<string, object> GuildLeave(World world, Ctx ctx, Session session)
		{
			var id = GuildId(ctx);
			var guild = GuildOf(ctx, id);
			if (guild == null) return Plain.Map("error_message", "ギルドが見つかりません");
			var members = Of(ctx, "guild_users", id);
			if (members.Any(u => Plain.AsLong(u["member_id"]) == Me(ctx) && Plain.AsString(u["guild_role"]) == RoleMaster) && members.Count() > 1)
				return Error("InvalidParameter", "ギルドマスターは脱退できません。\n脱退する場合、役職を別のメンバーに移してください。");
			StateList(ctx, "guild_users").RemoveAll(u => Plain.AsString(Plain.Get(u, "guild_id")) == id && Plain.AsLong(Plain.Get(u, "member_id")) == Me(ctx));
			if (guild != null)
			{
				guild["member_count"] = (long)Of(ctx, "guild_users", id).Count();
				if (Plain.AsLong(guild["member_count"]) == 0) StateList(ctx, "guilds").Remove(guild);
			}
			if (Plain.AsString(Plain.Get(ctx.Player.Me, "guild")) == "$guilds#" + id) ctx.Player.Me["guild"] = null;
			return null;
		}

		/// <summary>The guild's members (and its master, the player's own entry) and its join requests, for the reply.</summary>
		static Dictionary<string, object> GuildView(World world, Ctx ctx, Session session)
		{
			var id = GuildId(ctx);
			var users = Of(ctx, "guild_users", id).ToList();
			ctx.Vars["guild_users"] = Members(users, ctx);
			var master = users.FirstOrDefault(u => Plain.AsString(u["guild_role"]) == RoleMaster);
			ctx.Vars["master_user"] = master == null ? null : Template.Resolve(master["user"], ctx);
			var mine = users.FirstOrDefault(u => Plain.AsLong(u["member_id"]) == Me(ctx));
			ctx.Vars["guild_user"] = mine == null ? null : Members(new[] { mine }, ctx)[0];
			ctx.Vars["join_requests"] = Members(Of(ctx, "guild_join_requests", id), ctx);
			ctx.Vars["join_requesting"] = StateList(ctx, "guild_join_requests").Any(r => Plain.AsLong(Plain.Get(r, "member_id")) == Me(ctx));
			return null;
		}

		/// <summary>The entries as the reply has them: resolved, each with its member's user_id.</summary>
		static List<object> Members(IEnumerable<Dictionary<string, object>> entries, Ctx ctx)
		{
			var list = new List<object>();
			foreach (var e in entries)
			{
				var m = (Dictionary<string, object>)Template.Resolve(e, ctx);
				m["user_id"] = e["member_id"];
				list.Add(m);
			}
			return list;
		}

		/// <summary>UpdateGuildUserRole: the member's role becomes the one asked for; the reply is the player's own entry.</summary>
		static Dictionary<string, object> GuildRole(World world, Ctx ctx, Session session)
		{
			var member = Of(ctx, "guild_users", GuildId(ctx)).FirstOrDefault(u => Plain.AsString(u["member_id"]) == Plain.AsString(Plain.Get(ctx.Req, "user_id")));
			if (member != null) member["guild_role"] = "$guild_roles#" + Plain.AsString(Plain.Get(ctx.Req, "role"));
			return GuildView(world, ctx, session);
		}

		/// <summary>AcceptGuildJoinRequest: the user who asked becomes a member.</summary>
		static Dictionary<string, object> GuildAccept(World world, Ctx ctx, Session session)
		{
			var id = GuildId(ctx);
			var request = Of(ctx, "guild_join_requests", id).FirstOrDefault(r => Plain.AsString(r["member_id"]) == Plain.AsString(Plain.Get(ctx.Req, "user_id")));
			if (request == null) return Plain.Map("error_message", "加入申請が見つかりません");
			Enter(ctx, GuildOf(ctx, id), request["member_id"], Plain.AsString(request["user"]), RoleMember);
			return null;
		}

		/// <summary>SendGuildInvite: the invite sent to the waiting user is recorded.</summary>
		static Dictionary<string, object> GuildInvite(World world, Ctx ctx, Session session)
		{
			StateList(ctx, "guild_invites_sent").Add(Plain.Map("guild_id", Plain.AsLong(GuildId(ctx)), "member_id", Plain.Get(ctx.Req, "user_id")));
			return null;
		}

		/// <summary>AcceptGuildInvite: the player joins the guild that invited the player.</summary>
		static Dictionary<string, object> GuildInviteAccept(World world, Ctx ctx, Session session)
		{
			var id = Plain.AsString(Plain.Get(ctx.Req, "guild_id"));
			var guild = GuildOf(ctx, id);
			if (guild == null) return Plain.Map("error_message", "ギルドが見つかりません");
			Enter(ctx, guild, Me(ctx), "$player", RoleMember);
			StateList(ctx, "guild_invites").RemoveAll(v => Plain.AsString(Plain.Get(v, "guild")) == "$guilds#" + id);
			return null;
		}

		/// <summary>The messages of one channel (each posted message keeps its channel: "area:1", "guild:51", "world:1" ...), for the reply.</summary>
		static Handler Messages(Func<Ctx, string> channel)
		{
			return (world, ctx, session) =>
			{
				var name = channel(ctx);
				ctx.Vars["messages"] = StateList(ctx, "messages").Select(m => Template.Resolve(m, ctx)).Where(m => Plain.AsString(Plain.Get(m, "channel")) == name).ToList();
				return null;
			};
		}

		static Dictionary<string, object> GiftsReceive(World world, Ctx ctx, Session session)
		{
			var gifts = ctx.Player.State.TryGetValue("user_gifts", out var v) ? v as List<object> : null;
			if (gifts == null) { ctx.Vars["received_count"] = 0L; return null; }
			var ids = Plain.Get(ctx.Req, "id") as List<object>;
			var wanted = ids == null ? null : new HashSet<string>(ids.Select(Plain.AsString));
			// The gifts asked for by their gid, or all but the important ones (each received on its own row).
			var received = gifts.Where(g => wanted == null ? !Template.Truthy(Plain.Get(g, "important")) : wanted.Contains(Plain.AsString(Plain.Get(g, "gid")))).ToList();
			var me = ctx.Player.Me;
			foreach (var g in received)
			{
				// Currency gifts go onto the player's balance (content_type "Ruby" -> ruby_amount), item gifts into the items.
				var field = (Plain.AsString(Plain.Get(g, "content_type")) ?? "").ToLowerInvariant() + "_amount";
				if (me.ContainsKey(field)) me[field] = Plain.AsLong(me[field]) + Plain.AsLong(Plain.Get(g, "quantity"));
				else if (Plain.AsString(Plain.Get(g, "content_type")) == "Item") AddItem(ctx, Plain.Get(g, "item_id"), Plain.AsLong(Plain.Get(g, "quantity")));
				gifts.Remove(g);
			}
			me["has_gift"] = gifts.Count > 0;
			ctx.Vars["received_count"] = (long)received.Count;
			ctx.Vars["last_gift"] = received.Count > 0 ? received[received.Count - 1] : new Dictionary<string, object>();
			return null;
		}

		static Dictionary<string, object> UseItem(World world, Ctx ctx, Session session)
		{
			var itemId = Plain.AsString(Plain.Get(ctx.Req, "item_id"));
			var quantity = Plain.AsLong(Plain.Get(ctx.Req, "quantity"), 1);
			if (ctx.Player.State.TryGetValue("user_items", out var v) && v is List<object> items)
			{
				var entry = items.FirstOrDefault(i => Plain.AsString(Plain.Get(i, "item_id")) == itemId) as Dictionary<string, object>;
				if (entry != null) entry["quantity"] = Math.Max(0, Plain.AsLong(entry["quantity"]) - Math.Max(1, quantity));
			}
			// A weapon's growth item raises the weapon's level, limit (mature) or art's level, one a piece.
			var weapon = Record(ctx, "user_weapons", Plain.Get(ctx.Req, "user_weapon_id"));
			var grows = Plain.AsString(Plain.Get(Master(ctx, "items", itemId), "type")) switch { "Item::LevelUp" => "level", "Item::LimitBreak" => "mature", "Item::ArtsLevelUp" => "weapon_arts_level", _ => null };
			if (weapon != null && grows != null) weapon[grows] = Field(ctx, weapon, grows) + Math.Max(1, quantity);
			return null;
		}

		/// <summary>
		/// GetUser: the user of the path's id. Another registered player is rendered as "$player" (the request changes
		/// nothing); the seed's rival (its id) sets "is_rival"; the player's own id, or an id no one has, leaves the player.
		/// </summary>
		static Dictionary<string, object> User(World world, Ctx ctx, Session session)
		{
			var id = Plain.AsLong(Template.Param("id", ctx, out _));
			var other = world.ById(id);
			if (other != null) ctx.Player = other;
			else if (Plain.AsLong(Plain.Get(Plain.Get(world.Tables, "rival"), "id")) == id) ctx.Vars["is_rival"] = true;
			return null;
		}

		/// <summary>TakeInAndOutFromDepot: the listed user weapons' in_depot, true for take_in, false for take_out.</summary>
		static Dictionary<string, object> Depot(World world, Ctx ctx, Session session)
		{
			if (!(ctx.Player.State.TryGetValue("user_weapons", out var v) && v is List<object> weapons)) return null;
			foreach (var (key, inDepot) in new[] { ("take_in_user_weapon_ids", true), ("take_out_user_weapon_ids", false) })
			{
				if (!(Plain.Get(ctx.Req, key) is List<object> ids)) continue;
				var set = new HashSet<string>(ids.Select(Plain.AsString));
				foreach (var w in weapons.OfType<Dictionary<string, object>>().Where(w => set.Contains(Plain.AsString(Plain.Get(w, "id"))))) w["in_depot"] = inDepot;
			}
			return null;
		}

		static List<object> List(Ctx ctx, string key)
		{
			return ctx.Player.State.TryGetValue(key, out var v) ? v as List<object> : null;
		}

		static string PathId(Ctx ctx) { return ctx.Path.TryGetValue("id", out var id) ? id : null; }

		/// <summary>
		/// StartHunt: a session of the hunt quest for the hunt deck (type 2) of the sequence sent, its user_deck_id the
		/// deck's id, started ("start") and due once the quest's duration has passed (finish_time, unix seconds).
		/// </summary>
		static Dictionary<string, object> HuntStart(World world, Ctx ctx, Session session)
		{
			var questId = Plain.AsLong(Plain.Get(ctx.Req, "hunt_quest_id"));
			var seq = Plain.AsLong(Plain.Get(ctx.Req, "user_deck_sequence"));
			var deck = List(ctx, "user_decks")?.FirstOrDefault(d => Plain.AsLong(Plain.Get(d, "deck_type")) == 2 && Plain.AsLong(Plain.Get(d, "sequence")) == seq);
			var quest = List(ctx, "user_hunt_quests")?.FirstOrDefault(q => Plain.AsLong(Plain.Get(q, "hunt_quest_id")) == questId);
			var duration = Plain.AsLong(Plain.Get(Plain.Get(quest, "hunt_quest"), "duration"));
			var hunt = Plain.Map("id", ctx.Vars["serial"], "user_deck_id", Plain.AsLong(Plain.Get(deck, "id")), "hunt_quest_id", questId, "status", "start",
				"finish_time", DateTimeOffset.UtcNow.ToUnixTimeSeconds() + duration, "finished", false, "time_left", duration, "notification", null);
			if (List(ctx, "hunt_sessions") == null) ctx.Player.State["hunt_sessions"] = new List<object>();
			List(ctx, "hunt_sessions").Add(hunt);
			return null;
		}

		/// <summary>GetHuntSessions: each session's time left and whether it has finished, from its finish_time.</summary>
		static Dictionary<string, object> HuntTimes(World world, Ctx ctx, Session session)
		{
			var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach (var hunt in List(ctx, "hunt_sessions")?.OfType<Dictionary<string, object>>() ?? Enumerable.Empty<Dictionary<string, object>>())
			{
				var left = Math.Max(0, Plain.AsLong(Plain.Get(hunt, "finish_time")) - now);
				hunt["time_left"] = left;
				hunt["finished"] = left == 0;
			}
			return null;
		}

		/// <summary>ConfirmHuntResult: the session's hunt quest and deck sequence, for the reply (the route removes the session).</summary>
		static Dictionary<string, object> HuntResult(World world, Ctx ctx, Session session)
		{
			var hunt = List(ctx, "hunt_sessions")?.FirstOrDefault(h => Plain.AsString(Plain.Get(h, "id")) == PathId(ctx));
			if (hunt == null) return null;
			ctx.Vars["hunt_quest_id"] = Plain.AsLong(Plain.Get(hunt, "hunt_quest_id"));
			var deck = List(ctx, "user_decks")?.FirstOrDefault(d => Plain.AsLong(Plain.Get(d, "id")) == Plain.AsLong(Plain.Get(hunt, "user_deck_id")));
			ctx.Vars["user_deck_sequence"] = Plain.AsLong(Plain.Get(deck, "sequence"));
			return null;
		}

		/// <summary>OpenEventArea: the area's medal price taken, the area opened for its duration.</summary>
		static Dictionary<string, object> OpenEventArea(World world, Ctx ctx, Session session)
		{
			var userArea = List(ctx, "user_event_areas")?.OfType<Dictionary<string, object>>().FirstOrDefault(a => Plain.AsString(Plain.Get(a, "area_id")) == PathId(ctx));
			if (userArea == null) return null;
			var area = Template.Resolve(userArea["area"], ctx);
			var me = ctx.Player.Me;
			me["medal_amount"] = Plain.AsLong(me["medal_amount"]) - Plain.AsLong(Plain.Get(area, "medal_price"));
			var seconds = Plain.AsLong(Plain.Get(area, "duration_min")) * 60;
			userArea["locked"] = false;
			userArea["time_left"] = seconds;
			userArea["expire_time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + seconds;
			return null;
		}

		/// <summary>ReceiveMiniMissionReward: the mission's reward added to the player's balance of its kind, the mission taken off the list.</summary>
		static Dictionary<string, object> MiniMissionReceive(World world, Ctx ctx, Session session)
		{
			var missions = List(ctx, "user_mini_missions");
			var mission = missions?.FirstOrDefault(m => Plain.AsString(Plain.Get(m, "id")) == PathId(ctx));
			if (mission == null) return null;
			var reward = Plain.Get(Plain.Get(mission, "mini_mission"), "reward");
			var field = (Plain.AsString(Plain.Get(reward, "content_type")) ?? "").ToLowerInvariant() + "_amount";
			var me = ctx.Player.Me;
			if (me.ContainsKey(field)) me[field] = Plain.AsLong(me[field]) + Plain.AsLong(Plain.Get(reward, "quantity"));
			missions.Remove(mission);
			return null;
		}
	}
}
