/*
 * Resolves a user item's Item and name, and filters a list of user items by an ItemSort into an
 * array of item ids. TryGetItem prefers the embedded item and falls back to MasterData. ItemName
 * returns an empty string when no item is found.
 */
using System.Collections.Generic;
using System.Linq;
using Model;
using Nordatro;
using Nordatro.Sort;

public static class UserItemExtensions
{
	/// <summary>アイテム取得</summary>
	public static Model.Item TryGetItem(this UserItem uItem)
	{
		return null != uItem.item ? uItem.item : MasterData.GetItem(uItem.item_id);
	}

	/// <summary>アイテム名取得</summary>
	public static string ItemName(this UserItem uItem)
	{
		var item = uItem.TryGetItem();
		return null == item ? string.Empty : item.name;
	}

	/// <summary>ファンクションソート反映後のアイテムIDリストを取得</summary>
	public static int[] SortItemIds(this IEnumerable<UserItem> list, ItemSort sort)
	{
		// Unlike ItemName, this reads ui.item directly, so every entry must have its item field
		// set.
		var items = list.Where(ui => ui.item.displayable);

		// When generate is set, the filter is ignored and only items with at least one
		// item_materials entry remain.
		if(sort.generate) items = items.Where(ui => 0 < ui.item.item_materials.Length);
		else
		{
			// Each filter keeps only items whose category string matches exactly. The default case
			// keeps every displayable item.
			switch(sort.filter)
			{
				case ItemSort.Filter.Stone : items = items.Where(ui => "evolve" == ui.item.category); break;
				case ItemSort.Filter.Key : items = items.Where(ui => "key" == ui.item.category); break;
				case ItemSort.Filter.Slate : items = items.Where(ui => "plate" == ui.item.category); break;
				case ItemSort.Filter.Drag : items = items.Where(ui => "drug" == ui.item.category); break;
				case ItemSort.Filter.Matter : items = items.Where(ui => "matter" == ui.item.category); break;
				case ItemSort.Filter.Ticket : items = items.Where(ui => "ticket" == ui.item.category); break;
				case ItemSort.Filter.Etc : items = items.Where(ui => "etc" == ui.item.category); break;
				default : break;
			}
		}

		// Ids keep the input order, because this method never sorts.
		return items.ToArray().Select(ui => ui.item_id).ToArray();
	}
}
