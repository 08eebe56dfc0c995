using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Nordatro.Sort;

/// <summary>
/// The weapon and soul sorts applied to the player's own weapons and jobs, as WeaponExtensions
/// applies the weapon sort to master weapons. Filters with empty lists are skipped, every order
/// breaks ties by the master sort_order, and reverse turns the whole order round.
/// </summary>
public static class UserWeaponSortExtensions
{
	/// <summary>
	/// onSelect picks what is returned for each weapon, for example its weapon_id. With equip the
	/// weapons in a deck come first, in the chosen order.
	/// </summary>
	public static T[] SortIds<T>(this IEnumerable<UserWeapon> list, WeaponSort sort, Func<UserWeapon, T> onSelect)
	{
		IEnumerable<UserWeapon> result = list.Where(uw => uw != null && uw.TryGetWeapon() != null);

		if (0 < sort.ranks.Count)
		{
			var ranks = sort.ranks.Select(rank => (int)rank).ToList();
			result = result.Where(uw => ranks.Contains(uw.TryGetWeapon().rarity));
		}
		if (0 < sort.elements.Count)
		{
			var elements = sort.elements.Select(element => (int)element).ToList();
			result = result.Where(uw => elements.Contains(uw.TryGetWeapon().element_id));
		}
		if (0 < sort.types.Count)
		{
			var types = sort.types.Select(type => (int)type).ToList();
			result = result.Where(uw => types.Contains(uw.TryGetWeapon().weapon_type_id));
		}
		if (sort.skill == Switch.On) result = result.Where(uw => uw.TryGetWeapon().has_event_weapon_skills);
		else if (sort.skill == Switch.Off) result = result.Where(uw => !uw.TryGetWeapon().has_event_weapon_skills);
		if (sort.favorite == Switch.On) result = result.Where(uw => uw.favorite);
		else if (sort.favorite == Switch.Off) result = result.Where(uw => !uw.favorite);

		if (sort.order == WeaponSort.Order.Kana)
		{
			result = result.OrderBy(uw => uw.TryGetWeapon().kana, StringComparer.Ordinal).ThenBy(uw => uw.TryGetWeapon().sort_order);
		}
		else
		{
			// Number has no key of its own and keeps the master order.
			result = result.OrderBy(uw => OrderKey(uw, sort.order)).ThenBy(uw => uw.TryGetWeapon().sort_order);
		}

		if (sort.reverse)
		{
			result = result.Reverse();
		}
		if (sort.equip)
		{
			// OrderBy is stable, so the chosen order holds inside each group.
			result = result.OrderBy(uw => 0 < uw.user_deck_sequence ? 0 : 1);
		}

		return result.Select(onSelect).ToArray();
	}

	static double OrderKey(UserWeapon uw, WeaponSort.Order order)
	{
		var weapon = uw.TryGetWeapon();
		switch (order)
		{
			case WeaponSort.Order.Element: return weapon.element_id;
			case WeaponSort.Order.Level: return uw.level;
			case WeaponSort.Order.MaxLevel: return uw.max_level;
			case WeaponSort.Order.WeaponType: return weapon.weapon_type_id;
			case WeaponSort.Order.Rank: return weapon.rarity;
			case WeaponSort.Order.Hp: return uw.hp;
			case WeaponSort.Order.MaxHP: return uw.max_hp;
			case WeaponSort.Order.LP: return uw.lp;
			case WeaponSort.Order.MaxLP: return uw.max_lp;
			case WeaponSort.Order.Attack: return uw.attack;
			case WeaponSort.Order.Hit: return Hits(weapon);
			case WeaponSort.Order.FullHit: return Hits(weapon) * uw.attack;
			case WeaponSort.Order.Break: return uw.break_value;
			case WeaponSort.Order.Defense: return uw.defense;
			case WeaponSort.Order.Memory: return uw.affection;
			case WeaponSort.Order.Karma: return uw.mature;
			case WeaponSort.Order.Get: return uw.id;
			case WeaponSort.Order.Favorite: return uw.favorite ? 1 : 0;
			case WeaponSort.Order.MP: return uw.mp;
			case WeaponSort.Order.MaxMP: return uw.max_mp;
			case WeaponSort.Order.BDLv: return uw.weapon_arts_level;
			case WeaponSort.Order.BDCost: return weapon.weapon_arts != null ? weapon.weapon_arts.cost : 0;
			default: return 0;
		}
	}

	static int Hits(Weapon weapon)
	{
		return weapon.attack_hits.ToIntArray().Sum();
	}

	/// <summary>
	/// The soul sort: element and weapon type keep the jobs good with them; Good orders by how well
	/// each job suits the weapon set with JobSort.SetWeapon.
	/// </summary>
	public static T[] SortIds<T>(this IEnumerable<UserJob> list, JobSort sort, Func<UserJob, T> onSelect)
	{
		IEnumerable<UserJob> result = list.Where(uj => uj != null && uj.TryGetJob() != null);

		if (sort.element != Nordatro.ElementType.None)
			result = result.Where(uj => 0 < uj.TryGetJob().GoodElementAbilityCount((int)sort.element));
		if (sort.type != WeaponType.None)
			result = result.Where(uj => 0 < uj.TryGetJob().GoodWeaponTypeAbilityCount((int)sort.type));

		switch (sort.order)
		{
			case JobSort.Order.Level:
				result = result.OrderBy(uj => uj.level).ThenBy(uj => uj.TryGetJob().sort_order);
				break;
			case JobSort.Order.Class:
				result = result.OrderBy(uj => uj.TryGetJob().rarity).ThenBy(uj => uj.TryGetJob().sort_order);
				break;
			case JobSort.Order.Skill:
				result = result.OrderBy(uj => uj.TryGetJob().job_skills != null ? uj.TryGetJob().job_skills.Length : 0).ThenBy(uj => uj.TryGetJob().sort_order);
				break;
			case JobSort.Order.Kana:
				result = result.OrderBy(uj => uj.TryGetJob().kana, StringComparer.Ordinal).ThenBy(uj => uj.TryGetJob().sort_order);
				break;
			case JobSort.Order.Get:
				result = result.OrderBy(uj => uj.id);
				break;
			case JobSort.Order.Good:
				result = result.OrderBy(uj => uj.TryGetJob().GoodValue(sort.weaponElementId, sort.weaponTypeId)).ThenBy(uj => uj.TryGetJob().sort_order);
				break;
			default:
				result = result.OrderBy(uj => uj.TryGetJob().sort_order);
				break;
		}

		if (sort.reverse)
		{
			result = result.Reverse();
		}

		return result.Select(onSelect).ToArray();
	}
}
