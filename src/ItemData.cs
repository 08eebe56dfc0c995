/*
 * Keeps one process-wide table of client items keyed by id. It is filled once from model items and
 * then read by id, and GetItem throws KeyNotFoundException for an id that was never loaded.
 */
using System.Collections.Generic;

public class ItemData
{
    static Dictionary<int, ClientItem> itemList = new Dictionary<int, ClientItem>();

    public static ClientItem GetItem(int itemId)
    {
        return itemList[itemId];
    }

    public static void LoadItems(Model.Item[] items)
    {
        // Once the table holds any entry, later loads are ignored, but an empty first load leaves
        // it open to the next call.
        if (itemList.Count != 0)
        {
            return;
        }

        foreach (var item in items)
        {
            var id = item.id;
            var name = item.name;
            var consumable = item.consumable;
            var type = item.type;
            var target_rarity = item.target_rarity;

            var cItem = new ClientItem(id, name, string.Empty, consumable, type, target_rarity);
            itemList[item.id] = cItem;
        }
    }
}
