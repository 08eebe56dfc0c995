/*
 * Holds one weapon's collection entry and a process-wide table of entries keyed by weapon id. The
 * table is filled once from model weapons, and a user weapon can later be attached to an existing
 * entry.
 */
using System;
using System.Collections.Generic;
using Model;

[Serializable]
public class WeaponCollection
{
    public int weaponId;

    public int evolveCount;

    public int elementId;

    public int evolvedWeaponId;

    public int baseId;

    public int rarity;

    public bool ungained = true;

    public Model.UserWeapon userWeapon = new Model.UserWeapon();

    public WeaponCollection(int id, int evolveCount, int rarity, int elementId, int baseId)
    {
        this.weaponId = id;
        // An entry counts as ungained when its evolve count is zero, so any other count marks it
        // as gained.
        this.ungained = evolveCount == 0;
        this.evolveCount = evolveCount;
        this.elementId = elementId;
        this.baseId = baseId;
        this.rarity = rarity;
    }

    private static Dictionary<int, WeaponCollection> weaponList = new Dictionary<int, WeaponCollection>();

    public static Dictionary<int, WeaponCollection> GetList()
    {
        return weaponList;
    }

    public static void SetMaxAffection(Model.UserWeapon userWeapon)
    {
        // The weapon id must already be in the table, or the indexer throws KeyNotFoundException.
        weaponList[userWeapon.weapon_id].userWeapon = userWeapon;
    }

    public static void LoadWeaponCollectionList(Model.Weapon[] weapons)
    {
        if (weaponList.Count != 0)
        {
            return;
        }

        foreach (var n in weapons)
        {
            weaponList.Add(n.id, new WeaponCollection(n.id, n.evolve_count, n.rarity, n.element_id, n.base_id));
        }
    }
}
