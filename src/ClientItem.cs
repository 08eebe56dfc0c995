/*
 * Holds one item's data and resolves item ids to icon sprite names through a static id-to-name
 * table shared by all instances; GetSpriteName and the SpriteName property both look the id up in
 * that table.
 */
using System;
using System.Collections.Generic;

public class ClientItem
{
    public enum Type
    {
        Evolve = 1,
        LimitBreak = 2,
        ArtsLevelUp = 3,
    }

    public int itemId;
    public string itemName;
    public string description;
    public bool isUse;
    public string itemType;
    public int targetRarity;

    public ClientItem(int itemId, string name, string description, bool isUse, string itemType, int targetRarity)
    {
        this.itemId = itemId;
        this.itemName = name;
        this.description = description;
        this.isUse = isUse;
        this.itemType = itemType;

        this.targetRarity = targetRarity;
    }

    /// <summary>
    /// Ids 1 to 11 and 1000 to 1007 are the only keys, and the Dictionary indexer throws
    /// KeyNotFoundException for any other id, so an item whose id is absent here fails in both
    /// lookups below.
    /// </summary>
    static Dictionary<int, string> iconNameList = new Dictionary<int, string>
    {
        { 1, "stone_rainbow_48" },
        { 2, "stone_fire_48" },
        { 3, "stone_water_48" },
        { 4, "stone_wind_48" },
        { 5, "stone_bright_48" },
        { 6, "stone_dark_48" },
        { 7, "piece_fire_48" },
        { 8, "piece_water_48" },
        { 9, "piece_wind_48" },
        { 10, "piece_bright_48" },
        { 11, "piece_dark_48" },
        { 1000, "key_reduplicate_n_64" },
        { 1001, "key_reduplicate_r_64" },
        { 1002, "key_reduplicate_sr_64" },
        { 1003, "key_reduplicate_ssr_64" },
        { 1004, "key_skill_n_64" },
        { 1005, "key_skill_r_64" },
        { 1006, "key_skill_sr_64" },
        { 1007, "key_skill_ssr_64" },
    };

    public static string GetSpriteName(int itemId)
    {
        return iconNameList[itemId];
    }

    public string SpriteName
    {
        get
        {
            // Uses this instance's itemId, so it returns the same name as GetSpriteName(itemId).
            return iconNameList[itemId];
        }
    }
}
