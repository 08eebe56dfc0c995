// Part of the game server's stand-in: the "$do" handlers of the draws, shops, serial codes and poll (see Handlers.cs):
// each takes the price from the player's balance or item that the request names and adds what was bought. No game rules.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public static class ShopHandlers
	{
		/// <summary>
		/// A draw: the gacha of the path (its price from the balance that its group's points show, as many weapons as
		/// it draws) or, with no gacha, the request's draw_count tickets of its item_id; the drawn weapons in "drawn".
		/// </summary>
		public static Dictionary<string, object> GachaDraw(World world, Ctx ctx, Session session)
		{
			long count;
			if (ctx.Path.TryGetValue("id", out var id))
			{
				foreach (var group in (List<object>)ctx.Tables["gacha_groups"])
				{
					var gacha = ((Plain.Get(group, "single_gachas") as List<object>) ?? new List<object>()).Concat(new[] { Plain.Get(group, "sequencial_gacha") })
						.FirstOrDefault(x => x != null && Plain.AsString(Plain.Get(x, "id")) == id);
					if (gacha == null) continue;
					Handlers.Take(ctx.Player.Me, Balance(group), Plain.AsLong(Plain.Get(gacha, "price")));
					count = Plain.AsLong(Plain.Get(gacha, "draw_count"), 1);
					return Draw(world, ctx, count);
				}
				return Handlers.Error("InvalidParameter", "ガチャがありません");
			}
			count = Plain.AsLong(Plain.Get(ctx.Req, "draw_count"), 1);
			Handlers.AddItem(ctx, Plain.Get(ctx.Req, "item_id"), -count);
			return Draw(world, ctx, count);
		}

		static Dictionary<string, object> Draw(World world, Ctx ctx, long count)
		{
			var drawn = new List<object>();
			for (long i = 0; i < count; i++)
				drawn.Add(Obtain(world, ctx, (Dictionary<string, object>)Plain.Copy(ctx.Tables["gacha_weapon"])));
			ctx.Vars["drawn"] = drawn;
			return null;
		}

		/// <summary>
		/// A weapon drawn or exchanged: the player's weapon of its base, if the player owns one, raised one mature (up to
		/// its max_mature) and answered as raised (auto_limit_break, mature_diff) or, already there, as limit_break_max;
		/// else the weapon added as new. Returns the reply's copy.
		/// </summary>
		static object Obtain(World world, Ctx ctx, Dictionary<string, object> weapon)
		{
			var weapons = (List<object>)ctx.Player.State["user_weapons"];
			var owned = weapons.OfType<Dictionary<string, object>>().FirstOrDefault(w => Plain.AsString(Plain.Get(w, "weapon_base_id")) == Plain.AsString(weapon["weapon_base_id"]));
			if (owned == null)
			{
				weapon["id"] = world.NextSerial();
				weapons.Add(weapon);
				return Plain.Copy(weapon);
			}
			var now = Template.Resolve(owned, ctx);
			long mature = Plain.AsLong(Plain.Get(now, "mature"));
			bool raised = mature < Plain.AsLong(Plain.Get(now, "max_mature"));
			if (raised) owned["mature"] = mature + 1;
			var shown = (Dictionary<string, object>)Plain.Copy(owned);
			shown["new_arrival"] = false;
			shown["auto_limit_break"] = raised;
			shown["limit_break_max"] = !raised;
			shown["mature_diff"] = raised ? 1L : 0L;
			return shown;
		}

		/// <summary>The balance field that a group's points name ("$player/diamond_amount" gives diamond_amount).</summary>
		static string Balance(object group)
		{
			return (Plain.AsString(Plain.Get(group, "user_point_amount")) ?? "").Split('/').Last();
		}

		/// <summary>A slot machine's draws: draw_count times its cost item taken and its prize added; the prizes in "prizes".</summary>
		public static Dictionary<string, object> SlotDraw(World world, Ctx ctx, Session session)
		{
			var slot = Template.Select(ctx.Tables["slot_machines"], ctx.Path["id"]);
			long count = Plain.AsLong(Plain.Get(ctx.Req, "draw_count"), 1);
			var cost = Plain.Get(slot, "cost");
			Handlers.AddItem(ctx, Plain.Get(cost, "item_id"), -count * Plain.AsLong(Plain.Get(cost, "quantity")));
			var prize = Plain.Get(slot, "prize");
			var prizes = new List<object>();
			for (long i = 0; i < count; i++)
			{
				Handlers.AddItem(ctx, Plain.Get(prize, "item_id"), Plain.AsLong(Plain.Get(prize, "quantity")));
				prizes.Add(Plain.Copy(prize));
			}
			ctx.Vars["prizes"] = prizes;
			return null;
		}

		/// <summary>
		/// A serial code: a code the seed lists and the player has not used adds its rewards to the balances they name
		/// (error_reason ""); an unknown one answers InvalidSerial, a used one AlreadyUsed. Another player's user code is
		/// that player's invite serial: its use is kept in the player's used_user_invite_serials (the invite serial of the
		/// seed's "invite_serial" and the inviter) and adds the invite serial's user reward.
		/// </summary>
		public static Dictionary<string, object> SerialUse(World world, Ctx ctx, Session session)
		{
			string code = Plain.AsString(Plain.Get(ctx.Req, "code"));
			var serial = ((List<object>)ctx.Tables["serial_codes"]).FirstOrDefault(s => Plain.AsString(Plain.Get(s, "code")) == code);
			var inviter = serial == null ? world.ByCode(code) : null;
			if (inviter == ctx.Player) inviter = null;
			if (!(ctx.Player.State.TryGetValue("used_serials", out var u) && u is List<object> used)) ctx.Player.State["used_serials"] = used = new List<object>();
			var rewards = new List<object>();
			ctx.Vars["serial_rewards"] = rewards;
			ctx.Vars["serial_error"] = serial == null && inviter == null ? "InvalidSerial" : used.Contains(code) ? "AlreadyUsed" : "";
			if (serial == null && inviter == null || used.Contains(code)) return null;
			used.Add(code);
			if (inviter != null)
			{
				var invite = ctx.Tables["invite_serial"];
				if (!(ctx.Player.State.TryGetValue("used_user_invite_serials", out var i) && i is List<object> invites)) ctx.Player.State["used_user_invite_serials"] = invites = new List<object>();
				invites.Add(Plain.Map("created_time", DateTimeOffset.UtcNow.ToUnixTimeSeconds(), "invite_serial", Plain.Copy(invite),
					"user_invite_serial", Plain.Map("id", inviter.Id, "used_count", 1L, "code", code, "user", Plain.Map("id", inviter.Id, "name", Plain.Get(inviter.Me, "name"), "user_code", code))));
				var gift = Plain.Get(invite, "user_invite_serial_reward");
				serial = Plain.Map("rewards", new List<object> { Plain.Map("name", Plain.Get(gift, "content_name"), "type", Plain.Get(gift, "type"), "texture_id", Plain.Get(gift, "texture_id"), "quantity", Plain.Get(gift, "quantity")) });
			}
			foreach (var reward in (List<object>)Plain.Get(serial, "rewards"))
			{
				Handlers.Take(ctx.Player.Me, Plain.AsString(Plain.Get(reward, "type")).ToLowerInvariant() + "_amount", -Plain.AsLong(Plain.Get(reward, "quantity")));
				rewards.Add(Plain.Copy(reward));
			}
			return null;
		}

		/// <summary>An item set bought: its price (times the quantity asked) from the balance its currency names, its contents added; refused when the balance is short.</summary>
		public static Dictionary<string, object> ShopBuy(World world, Ctx ctx, Session session)
		{
			var set = ((Dictionary<string, object>)ctx.Tables["shop_item_sets"]).Values.Cast<List<object>>().SelectMany(l => l)
				.Select(s => Plain.Get(s, "shop_item_set")).FirstOrDefault(s => Plain.AsString(Plain.Get(s, "id")) == ctx.Path["id"]);
			if (set == null) return Handlers.Error("InvalidParameter", "商品がありません");
			long quantity = Plain.AsLong(Plain.Get(ctx.Req, "quantity"), 1);
			var currency = Plain.Get(set, "currency_item");
			// Refused as the shop shows it (error_reason, error_message on its result popup), the balance left as it is.
			if (!Pays(ctx, Plain.AsString(Plain.Get(currency, "type")) + "_amount", quantity * Plain.AsLong(Plain.Get(set, "price"))))
				return Plain.Map("error_reason", "NotEnough", "error_message", Plain.AsString(Plain.Get(currency, "name")) + "が不足しています");
			foreach (var item in (List<object>)Plain.Get(set, "contents"))
				Handlers.AddItem(ctx, Plain.Get(item, "item_id"), quantity * Plain.AsLong(Plain.Get(item, "quantity")));
			return null;
		}

		/// <summary>Takes the amount from the player's balance, unless the balance is short of it (false, nothing taken).</summary>
		static bool Pays(Ctx ctx, string field, long amount)
		{
			if (Plain.AsLong(Plain.Get(ctx.Player.Me, field)) < amount) return false;
			Handlers.Take(ctx.Player.Me, field, amount);
			return true;
		}

		/// <summary>A weapon's picture: its picture price in ruby taken, the picture of the stage asked marked bought (statuses[1 + 2 * evolve_count]).</summary>
		public static Dictionary<string, object> BuyPicture(World world, Ctx ctx, Session session)
		{
			var weapon = (Dictionary<string, object>)Template.Select(ctx.Player.State["user_weapons"], ctx.Path["id"]);
			var master = Template.Resolve(weapon["weapon"], ctx);
			Handlers.Take(ctx.Player.Me, "ruby_amount", Plain.AsLong(Plain.Get(master, "picture_price")));
			var statuses = ((List<object>)Template.Resolve(Plain.Get(weapon, "statuses") ?? Plain.Get(ctx.Tables["user_weapon_base"], "statuses"), ctx)).ToList();
			int index = 1 + 2 * (int)Plain.AsLong(Plain.Get(ctx.Req, "evolve_count"));
			while (statuses.Count <= index) statuses.Add(false);
			statuses[index] = true;
			weapon["statuses"] = statuses;
			return null;
		}

		/// <summary>A medal shop exchange: its price in medals taken (refused when the medals are short), its weapon (Obtain) or its item added.</summary>
		public static Dictionary<string, object> MedalBuy(World world, Ctx ctx, Session session)
		{
			var item = ((Dictionary<string, object>)ctx.Tables["medal_shop_items"]).Values.Cast<List<object>>().SelectMany(l => l)
				.FirstOrDefault(i => Plain.AsString(Plain.Get(i, "id")) == ctx.Path["id"]);
			if (item == null) return Handlers.Error("InvalidParameter", "商品がありません");
			if (!Pays(ctx, "medal_amount", Plain.AsLong(Plain.Get(item, "price")))) return Handlers.Error("InvalidParameter", "メダルが不足しています");
			var id = Plain.Get(item, "content_id");
			if (Plain.AsString(Plain.Get(item, "content_type")) == "Weapon")
			{
				var weapon = (Dictionary<string, object>)Plain.Copy(ctx.Tables["gacha_weapon"]);
				weapon["weapon_base_id"] = weapon["weapon_id"] = id;
				weapon["weapon"] = "$weapons#" + Plain.AsString(id);
				Obtain(world, ctx, weapon);
			}
			else Handlers.AddItem(ctx, id, Plain.AsLong(Plain.Get(item, "quantity"), 1));
			return null;
		}

		/// <summary>A vote: the tickets given taken from the player's, the weapon's count raised by them (ticket2 counting 10); its count in "vote_count".</summary>
		public static Dictionary<string, object> Vote(World world, Ctx ctx, Session session)
		{
			var voting = (Dictionary<string, object>)ctx.Player.State["voting"];
			long t1 = Plain.AsLong(Plain.Get(ctx.Req, "ticket1_count")), t2 = Plain.AsLong(Plain.Get(ctx.Req, "ticket2_count"));
			voting["ticket1"] = Plain.AsLong(voting["ticket1"]) - t1;
			voting["ticket2"] = Plain.AsLong(voting["ticket2"]) - t2;
			var counts = (List<object>)voting["vote_counts"];
			var weaponId = Plain.Get(ctx.Req, "weapon_id");
			var count = counts.Cast<Dictionary<string, object>>().FirstOrDefault(c => Plain.AsString(c["weapon_id"]) == Plain.AsString(weaponId));
			if (count == null) counts.Add(count = Plain.Map("weapon_id", weaponId, "count", 0L));
			count["count"] = Plain.AsLong(count["count"]) + t1 + 10 * t2;
			ctx.Vars["vote_count"] = count;
			return null;
		}
	}
}
