// Part of the game server's stand-in: the "$do" handlers of the weapon screens (items, reinforce and evolution,
// repair and docks, supply, materia, deck patterns). Plain bookkeeping: each applies the request to the player's
// records, with the prices that the master data and the records name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public static partial class Handlers
	{
		static List<object> Records(Ctx ctx, string name)
		{
			if (!(ctx.Player.State.TryGetValue(name, out var v) && v is List<object> list)) ctx.Player.State[name] = list = new List<object>();
			return list;
		}

		static Dictionary<string, object> Record(Ctx ctx, string name, object id, string field = "id")
		{
			return Records(ctx, name).OfType<Dictionary<string, object>>().FirstOrDefault(r => Plain.AsString(Plain.Get(r, field)) == Plain.AsString(id));
		}

		/// <summary>A master entry (its "$merge" base filled in), or null.</summary>
		static Dictionary<string, object> Master(Ctx ctx, string table, object id)
		{
			var list = Plain.Get(ctx.Tables, table) as List<object>;
			if (list == null || !list.Any(e => Plain.AsString(Plain.Get(e, "id")) == Plain.AsString(id))) return null;
			return Template.Resolve("$" + table + "#" + Plain.AsString(id), ctx) as Dictionary<string, object>;
		}

		/// <summary>A record's field, from its "$merge" base when the record does not set it.</summary>
		static long Field(Ctx ctx, Dictionary<string, object> record, string name)
		{
			if (record.TryGetValue(name, out var v)) return Plain.AsLong(v);
			return record.TryGetValue("$merge", out var b) ? Plain.AsLong(Plain.Get(Template.Resolve(b, ctx), name)) : 0;
		}

		/// <summary>Takes an amount from (a negative one adds to) one of the player's balances.</summary>
		internal static void Take(Dictionary<string, object> me, string field, long amount)
		{
			me[field] = Plain.AsLong(Plain.Get(me, field)) - amount;
		}

		/// <summary>
		/// The player's count of an item moved by delta (an entry made for an item the player had none of, its id the
		/// next after the list's highest, so that several made by one request differ).
		/// </summary>
		internal static void AddItem(Ctx ctx, object itemId, long delta)
		{
			var entry = Record(ctx, "user_items", itemId, "item_id");
			if (entry == null)
			{
				var items = Records(ctx, "user_items");
				long id = items.Count == 0 ? 1 : items.Max(i => Plain.AsLong(Plain.Get(i, "id"))) + 1;
				items.Add(entry = Plain.Map("id", id, "user_id", Plain.Get(ctx.Player.Me, "id"), "item_id", Plain.AsLong(itemId), "quantity", 0L, "item", "$items#" + Plain.AsString(itemId)));
			}
			entry["quantity"] = Math.Max(0, Plain.AsLong(entry["quantity"]) + delta);
		}

		static Dictionary<string, object> Weapon(Ctx ctx)
		{
			return Record(ctx, "user_weapons", Template.Param("id", ctx, out _));
		}

		/// <summary>
		/// FinishBattle: the battle's deck's weapons, in the deck's order, keep the HP and LP that the battle left them
		/// (weapon_hps, weapon_lps).
		/// </summary>
		static Dictionary<string, object> BattleFinish(World world, Ctx ctx, Session session)
		{
			var deck = Record(ctx, "user_decks", Plain.Get(Plain.Get(ctx.Player.State, "battle"), "user_deck_sequence"), "sequence");
			var hps = Plain.Get(ctx.Req, "weapon_hps") as List<object>;
			var lps = Plain.Get(ctx.Req, "weapon_lps") as List<object>;
			var weapons = Plain.Get(deck, "user_weapons") as List<object>;
			if (weapons == null || hps == null || lps == null) return null;
			for (int i = 0; i < weapons.Count && i < hps.Count && i < lps.Count; i++)
			{
				var weapon = Record(ctx, "user_weapons", Plain.AsString(weapons[i]).Substring("$user_weapons#".Length));
				if (weapon == null) continue;
				weapon["hp"] = Plain.AsLong(hps[i]);
				weapon["lp"] = Plain.AsLong(lps[i]);
			}
			return null;
		}

		// ---- items ----

		/// <summary>ComposeItem: quantity of the item made, its materials (the master's item_materials) taken.</summary>
		static Dictionary<string, object> ComposeItem(World world, Ctx ctx, Session session)
		{
			var itemId = Plain.Get(ctx.Req, "item_id");
			var quantity = Math.Max(1, Plain.AsLong(Plain.Get(ctx.Req, "quantity"), 1));
			var item = Master(ctx, "items", itemId);
			if (item == null) return Error("InvalidParameter", "アイテムがありません");
			foreach (var m in Plain.Get(item, "item_materials") as List<object> ?? new List<object>())
				AddItem(ctx, Plain.Get(m, "material_item_id"), -Plain.AsLong(Plain.Get(m, "quantity")) * quantity);
			AddItem(ctx, itemId, quantity);
			return null;
		}

		// ---- reinforce and evolution ----

		/// <summary>ReinforceUserWeapon: the weapon up up_level levels, the rubies of those levels (reinforce_costs, the column of its rarity) taken.</summary>
		static Dictionary<string, object> Reinforce(World world, Ctx ctx, Session session)
		{
			var weapon = Weapon(ctx);
			if (weapon == null) return null;
			long level = Field(ctx, weapon, "level"), up = Plain.AsLong(Plain.Get(ctx.Req, "up_level"));
			long rarity = Plain.AsLong(Plain.Get(Master(ctx, "weapons", weapon["weapon_id"]), "rarity"));
			string column = "value" + (rarity >= 1 && rarity <= 4 ? rarity : 1);
			long cost = (Plain.Get(ctx.Tables, "reinforce_costs") as List<object> ?? new List<object>())
				.Where(c => level <= Plain.AsLong(Plain.Get(c, "level")) && Plain.AsLong(Plain.Get(c, "level")) < level + up)
				.Sum(c => Plain.AsLong(Plain.Get(c, column)));
			weapon["level"] = level + up;
			Take(ctx.Player.Me, "ruby_amount", cost);
			return null;
		}

		/// <summary>EvolveUserWeapon: the weapon becomes its recipe's after weapon (a stage of its base), the recipe's items taken.</summary>
		static Dictionary<string, object> Evolve(World world, Ctx ctx, Session session)
		{
			var weapon = Weapon(ctx);
			var recipe = (Plain.Get(ctx.Tables, "evolution_recipes") as List<object> ?? new List<object>())
				.FirstOrDefault(r => weapon != null && Plain.AsLong(Plain.Get(r, "before_weapon_id")) == Plain.AsLong(weapon["weapon_id"]));
			if (recipe == null) return Error("InvalidParameter", "進化できません");
			foreach (var q in Plain.Get(recipe, "item_quantities") as List<object> ?? new List<object>())
				AddItem(ctx, Plain.Get(q, "item_id"), -Plain.AsLong(Plain.Get(q, "quantity")));
			var after = Plain.Get(recipe, "after_weapon_id");
			weapon["weapon_id"] = after;
			weapon["weapon_base_id"] = Plain.Get(Master(ctx, "weapons", after), "base_id");
			weapon["weapon"] = "$weapons#" + Plain.AsString(after);
			return null;
		}

		// ---- repair ----

		/// <summary>The docks now: a repair whose time is over ends (the weapon leaves the dock), the others' time left counted down.</summary>
		static Dictionary<string, object> Docks(World world, Ctx ctx, Session session)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach (var dock in Records(ctx, "docks").OfType<Dictionary<string, object>>())
			{
				long finish = Plain.AsLong(Plain.Get(dock, "finish_time"));
				if (finish <= 0) continue;
				if (finish > now) { dock["time_left"] = finish - now; continue; }
				var weapon = Record(ctx, "user_weapons", dock["user_weapon_id"]);
				if (weapon != null) weapon["in_dock"] = false;
				dock["user_weapon_id"] = dock["finish_time"] = dock["time_left"] = 0L;
			}
			return null;
		}

		/// <summary>RepairConfirmUserWeapon: whether the weapon needs a repair, its time (a second a missing HP) and the speed repair's emeralds.</summary>
		static Dictionary<string, object> RepairConfirm(World world, Ctx ctx, Session session)
		{
			var weapon = Weapon(ctx);
			long missing = weapon == null ? 0 : Field(ctx, weapon, "max_hp") - Field(ctx, weapon, "hp");
			ctx.Vars["need_repair"] = missing > 0 || (weapon != null && Field(ctx, weapon, "lp") < Field(ctx, weapon, "max_lp"));
			ctx.Vars["repair_time"] = Math.Max(0, missing);
			ctx.Vars["speed_cost"] = Plain.Get(Records(ctx, "docks").FirstOrDefault(), "speed_repair_emerald_cost") ?? 0L;
			return null;
		}

		/// <summary>
		/// RepairUserWeapon: the weapon mended. With emeralds (use_emerald) at once, the dock's speed cost taken (the lost
		/// repair's cost for a lost weapon) and the dock left; else it lies in the dock until its repair time is over.
		/// </summary>
		static Dictionary<string, object> Repair(World world, Ctx ctx, Session session)
		{
			var weapon = Weapon(ctx);
			var dock = Record(ctx, "docks", Plain.Get(ctx.Req, "dock_sequence"), "sequence");
			if (weapon == null || dock == null) return Error("InvalidParameter", "ドックがありません");
			long missing = Field(ctx, weapon, "max_hp") - Field(ctx, weapon, "hp");
			bool lost = Field(ctx, weapon, "lp") <= 0;
			weapon["hp"] = Field(ctx, weapon, "max_hp");
			weapon["lp"] = Field(ctx, weapon, "max_lp");
			if (Plain.Get(ctx.Req, "use_emerald") is true)
			{
				Take(ctx.Player.Me, "emerald_amount", lost ? Plain.AsLong(Plain.Get(ctx.Tables, "lost_repair_emerald_cost")) : Plain.AsLong(dock["speed_repair_emerald_cost"]));
				if (Plain.AsLong(dock["user_weapon_id"]) == Plain.AsLong(weapon["id"])) dock["user_weapon_id"] = dock["finish_time"] = dock["time_left"] = 0L;
				weapon["in_dock"] = false;
				return null;
			}
			dock["user_weapon_id"] = weapon["id"];
			dock["time_left"] = Math.Max(1, missing);
			dock["finish_time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + Math.Max(1, missing);
			weapon["in_dock"] = true;
			return null;
		}

		/// <summary>ConfirmDockOpen: a transaction for the locked dock asked for.</summary>
		static Dictionary<string, object> DockOpenConfirm(World world, Ctx ctx, Session session)
		{
			ctx.Player.State["dock_open"] = Plain.Map("transaction_id", ctx.Vars["serial"], "sequence", Plain.Get(ctx.Req, "sequence"));
			return null;
		}

		/// <summary>ExecuteDockOpen: the transaction's dock unlocked, its unlock cost taken.</summary>
		static Dictionary<string, object> DockOpen(World world, Ctx ctx, Session session)
		{
			var pending = Plain.Get(ctx.Player.State, "dock_open");
			if (pending == null || Plain.AsLong(Plain.Get(pending, "transaction_id")) != Plain.AsLong(Plain.Get(ctx.Req, "transaction_id")))
				return Error("InvalidParameter", "取引がありません");
			ctx.Player.State.Remove("dock_open");
			var dock = Record(ctx, "docks", Plain.Get(pending, "sequence"), "sequence");
			if (dock == null) return null;
			var cost = Plain.Get(dock, "unlock_cost");
			if (cost != null) Take(ctx.Player.Me, Plain.AsString(Plain.Get(cost, "point_type")) + "_amount", Plain.AsLong(Plain.Get(cost, "quantity")));
			dock["locked"] = false;
			dock["unlock_cost"] = null;
			return null;
		}

		// ---- supply ----

		/// <summary>SupplyUserWeapon: the weapons asked for filled up to their max MP, that MP taken from the player's.</summary>
		static Dictionary<string, object> Supply(World world, Ctx ctx, Session session)
		{
			var supplied = new List<object>();
			long cost = 0;
			foreach (var id in Plain.Get(ctx.Req, "id") as List<object> ?? new List<object>())
			{
				var weapon = Record(ctx, "user_weapons", id);
				if (weapon == null) continue;
				cost += Math.Max(0, Field(ctx, weapon, "max_mp") - Field(ctx, weapon, "mp"));
				weapon["mp"] = Field(ctx, weapon, "max_mp");
				supplied.Add(weapon);
			}
			Take(ctx.Player.Me, "mp", cost);
			ctx.Vars["supplied"] = supplied;
			return null;
		}

		// ---- materia ----

		static string MateriaRef(object id) { return "$user_materials#" + Plain.AsString(id); }

		static List<object> Slots(Dictionary<string, object> weapon)
		{
			if (!(Plain.Get(weapon, "user_materials") is List<object> slots)) weapon["user_materials"] = slots = new List<object>();
			return slots;
		}

		/// <summary>EquipMaterial: the materia leaves any weapon that holds it and goes into the weapon's first empty slot (or after the others).</summary>
		static Dictionary<string, object> EquipMaterial(World world, Ctx ctx, Session session)
		{
			var weapon = Weapon(ctx);
			var id = Plain.Get(ctx.Req, "user_material_id");
			if (weapon == null || Record(ctx, "user_materials", id) == null) return Error("InvalidParameter", "記憶結晶がありません");
			foreach (var w in Records(ctx, "user_weapons").OfType<Dictionary<string, object>>()) Slots(w).RemoveAll(m => Plain.AsString(m) == MateriaRef(id));
			var slots = Slots(weapon);
			int empty = slots.FindIndex(m => m == null);
			if (empty < 0) slots.Add(MateriaRef(id));
			else slots[empty] = MateriaRef(id);
			return null;
		}

		/// <summary>RemoveMaterial: the materia leaves the weapon.</summary>
		static Dictionary<string, object> RemoveMaterial(World world, Ctx ctx, Session session)
		{
			var weapon = Weapon(ctx);
			if (weapon != null) Slots(weapon).RemoveAll(m => Plain.AsString(m) == MateriaRef(Plain.Get(ctx.Req, "user_material_id")));
			return null;
		}

		/// <summary>RemoveAllMaterials: every weapon's materia taken off.</summary>
		static Dictionary<string, object> RemoveAllMaterials(World world, Ctx ctx, Session session)
		{
			foreach (var w in Records(ctx, "user_weapons").OfType<Dictionary<string, object>>()) Slots(w).Clear();
			return null;
		}

		static Dictionary<string, object> Recipe(Ctx ctx, object id)
		{
			return (Plain.Get(ctx.Tables, "material_recipes") as List<object> ?? new List<object>()).OfType<Dictionary<string, object>>()
				.FirstOrDefault(r => Plain.AsString(r["id"]) == Plain.AsString(id));
		}

		/// <summary>GetMaterialRecipe: the recipes, each with the count of that materia the player holds.</summary>
		static Dictionary<string, object> MaterialRecipes(World world, Ctx ctx, Session session)
		{
			var materials = Records(ctx, "user_materials");
			ctx.Vars["recipes"] = (Plain.Get(ctx.Tables, "material_recipes") as List<object> ?? new List<object>()).Select(r =>
			{
				var copy = (Dictionary<string, object>)Plain.Copy(r);
				copy["user_owned_quantity"] = (long)materials.Count(m => Plain.AsString(Plain.Get(m, "material_id")) == Plain.AsString(copy["material_id"]));
				return (object)copy;
			}).ToList();
			return null;
		}

		/// <summary>ComposeMaterial: a new materia of the recipe's kind (at the master's initial value), the recipe's items taken.</summary>
		static Dictionary<string, object> ComposeMaterial(World world, Ctx ctx, Session session)
		{
			var recipe = Recipe(ctx, Plain.Get(ctx.Req, "material_recipe_id"));
			var material = recipe == null ? null : Master(ctx, "materials", recipe["material_id"]);
			if (material == null) return Error("InvalidParameter", "レシピがありません");
			foreach (var c in Plain.Get(recipe, "material_recipe_contents") as List<object> ?? new List<object>())
				AddItem(ctx, Plain.Get(c, "item_id"), -Plain.AsLong(Plain.Get(c, "item_quantity")));
			var made = Plain.Map("id", ctx.Vars["serial"], "material_id", recipe["material_id"], "weight", 1.0, "purity", 0.0, "level", 1L,
				"value", Plain.Get(material, "initial_value"), "value_rank", Plain.Get(material, "initial_value_rank"), "protect", false, "is_new", true, "new_weight_record", false);
			Records(ctx, "user_materials").Add(made);
			ctx.Vars["made"] = made;
			return null;
		}

		/// <summary>FuseMaterials: the materia fused in leave, their purity added to the base's (up to 100).</summary>
		static Dictionary<string, object> FuseMaterials(World world, Ctx ctx, Session session)
		{
			var baseMateria = Record(ctx, "user_materials", Template.Param("id", ctx, out _));
			if (baseMateria == null) return Error("InvalidParameter", "記憶結晶がありません");
			var ids = new HashSet<string>((Plain.Get(ctx.Req, "user_material_ids") as List<object> ?? new List<object>()).Select(Plain.AsString));
			ids.Remove(Plain.AsString(baseMateria["id"]));
			var fused = Records(ctx, "user_materials").Where(m => ids.Contains(Plain.AsString(Plain.Get(m, "id")))).ToList();
			double purity = Convert.ToDouble(baseMateria["purity"]) + fused.Sum(m => Convert.ToDouble(Plain.Get(m, "purity")));
			baseMateria["purity"] = Math.Min(100.0, purity);
			Records(ctx, "user_materials").RemoveAll(m => fused.Contains(m));
			return null;
		}

		// ---- deck patterns ----

		/// <summary>UpdateUserDeckPattern: the pattern of that sequence holds the souls and weapons sent.</summary>
		static Dictionary<string, object> PatternUpdate(World world, Ctx ctx, Session session)
		{
			var pattern = Record(ctx, "user_deck_patterns", Template.Param("sequence", ctx, out _), "sequence");
			if (pattern == null) return Error("InvalidParameter", "メモがありません");
			foreach (var kind in new[] { "job", "weapon" })
			{
				var members = new List<object>();
				for (int i = 1; i <= 3; i++)
				{
					long id = Plain.AsLong(Plain.Get(ctx.Req, "user_" + kind + i + "_id"));
					if (id != 0) members.Add("$user_" + kind + "s#" + id);
				}
				pattern["user_" + kind + "s"] = members;
			}
			return null;
		}

		/// <summary>ConfirmUnlockDeckPattern: a transaction for one more pattern.</summary>
		static Dictionary<string, object> PatternUnlockConfirm(World world, Ctx ctx, Session session)
		{
			ctx.Player.State["pattern_unlock"] = ctx.Vars["serial"];
			return null;
		}

		/// <summary>ExecuteUnlockDeckPattern: a blank pattern after the last one, its diamonds (user_deck_pattern_unlock_diamond_cost) taken.</summary>
		static Dictionary<string, object> PatternUnlock(World world, Ctx ctx, Session session)
		{
			if (Plain.AsLong(Plain.Get(ctx.Player.State, "pattern_unlock")) != Plain.AsLong(Plain.Get(ctx.Req, "transaction_id")))
				return Error("InvalidParameter", "取引がありません");
			ctx.Player.State.Remove("pattern_unlock");
			var patterns = Records(ctx, "user_deck_patterns");
			long next = patterns.Select(p => Plain.AsLong(Plain.Get(p, "sequence"))).DefaultIfEmpty(0).Max() + 1;
			patterns.Add(Plain.Map("id", ctx.Vars["serial"], "sequence", next, "name", "", "user_jobs", new List<object>(), "user_weapons", new List<object>()));
			Take(ctx.Player.Me, "diamond_amount", Plain.AsLong(Plain.Get(ctx.Tables, "user_deck_pattern_unlock_diamond_cost")));
			return null;
		}
	}
}
