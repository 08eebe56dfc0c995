/*
 * Drives the weapon sort and filter panel of the reinforce screen. Filter buttons register or drop
 * their keys through SelectFilterType, and sort buttons swap the single selected sort.
 * OnSubmitButton turns the selected keys into a filtered, ordered array of weapon keys and passes
 * it to a GuildEngine.GuildSort. Setup must run before a submit, because it fills the sort-button
 * lookup, captures the weapon dictionary the filters read and creates the GuildSort. The chosen
 * sort button's object name is also the sort key, and it is saved in GameData.ReinforceOrder so a
 * later Setup can restore it.
 */
namespace ReinforceEngine
{
  using System.Collections.Generic;
  using System.Linq;

  using Nordatro;

  using UnityEngine;

  public class ReinforceSort : MonoBehaviour
  {
    [SerializeField]
    private Sprite sortBgOnSprite;

    [SerializeField]
    private Sprite sortBgOffSprite;

    [SerializeField]
    private Sprite filterBgOnSprite;

    [SerializeField]
    private Sprite filterBgOffSprite;

    [SerializeField]
    private FilterButton allButton;

    [SerializeField]
    private List<FilterButton> filterButtonList;

    [SerializeField]
    private List<SortButton> sortButtonList;

    [SerializeField]
    private SortButton defaultSortButton;

    private IEnumerable<KeyValuePair<int, ClientWeapon>> tmpList;

    private SortButton selectedSortButton;

    private GuildEngine.GuildSort sort;

    /// <summary>
    /// Selected filter keys mapped to their buttons. The field keeps its contents across Setup
    /// calls and is read by both Setup and OnSubmitButton. A key such as "All" matches neither
    /// filter switch and so adds no weapons.
    /// </summary>
    private Dictionary<string, FilterButton> filterButtons = new Dictionary<string, FilterButton>();
    /// <summary>
    /// Sort buttons keyed by GameObject name and filled in Setup. A name that SortedList does not
    /// handle falls to its default order.
    /// </summary>
    private Dictionary<string, SortButton> sortButtons = new Dictionary<string, SortButton>();

    /// <summary>
    /// Buffers that AddElementFilter and AddWeaponTypeFilter fill with AddRange. OnSubmitButton
    /// clears them at its end; without that, the next submit would add to the previous results.
    /// </summary>
    private List<KeyValuePair<int, ClientWeapon>> elementTmp = new List<KeyValuePair<int, ClientWeapon>>();

    private List<KeyValuePair<int, ClientWeapon>> weaponTypeTmp = new List<KeyValuePair<int, ClientWeapon>>();

    /// <summary>
    /// Weapon dictionary captured from DeckManager.userWeapons in Setup. Both filter helpers read
    /// it, so they depend on Setup having run.
    /// </summary>
    private Dictionary<int, ClientWeapon> tmpOrder;

    public Sprite SortBgOnSprite
    {
      get
      {
        return this.sortBgOnSprite;
      }
    }

    public Sprite SortBgOffSprite
    {
      get
      {
        return this.sortBgOffSprite;
      }
    }

    public Sprite FilterBgOnSprite
    {
      get
      {
        return this.filterBgOnSprite;
      }
    }

    public Sprite FilterBgOffSprite
    {
      get
      {
        return this.filterBgOffSprite;
      }
    }

    /// <summary>
    /// Called when a filter button is toggled. Selecting sets or replaces the button stored under
    /// the key. Deselecting removes the key, and removing a key that is not present does nothing.
    /// </summary>
    public void SelectFilterType(string key, FilterButton button, bool selected)
    {
      if (selected)
      {
        this.filterButtons[key] = button;
      }
      else
      {
        this.filterButtons.Remove(key);
      }
    }

    public void Setup()
    {
      this.sortButtonList.ForEach(button =>
      {
        // Uses indexer assignment, so a later button with the same name replaces the earlier one.
        this.sortButtons[button.gameObject.name] = button;
      });

      this.tmpOrder = DeckManager.userWeapons;
      this.sort = new GuildEngine.GuildSort(SingletonMonoBehaviour<ReinforceMaker>.Instance.parentList);

      // The stored order is a button name saved by SortButtonClick. The dictionary indexer throws
      // KeyNotFoundException if that name matches no button in sortButtonList.
      if(!string.IsNullOrEmpty(GameData.ReinforceOrder))
      {
        this.selectedSortButton = this.sortButtons[GameData.ReinforceOrder];
      }
      else
      {
        this.selectedSortButton = this.defaultSortButton;
      }

      this.selectedSortButton.Select(true);

      // The All button is shown as on when no filter is stored or when "All" itself was stored.
      if(filterButtons.ContainsKey("All") || filterButtons.Count == 0)
      {
        this.AllFilterButtonClick(true);
      }
      else
      {
        this.AllFilterButtonClick(false);
      }

      // Turns off every specific filter button whose key is not in filterButtons; buttons with
      // stored keys keep their state.
      SetupStoredFilterButtons(false);

      this.SortButtonClick(this.selectedSortButton, true);
    }

    public void SortButtonClick(SortButton button, bool value)
    {
      // Buttons are compared by GameObject name, so clicking the current button changes nothing.
      // With value true, the old button is turned off, the new one is turned on, and its name is
      // saved for the next Setup.
      var flag = button.gameObject.name == this.selectedSortButton.gameObject.name;

      if (!flag)
      {
        this.selectedSortButton.Select(!value);
        this.selectedSortButton = button;
        this.selectedSortButton.Select(value);
        GameData.ReinforceOrder = button.gameObject.name;
      }
    }

    public void SortButtonsEnable(bool value)
    {
      this.sortButtonList.ForEach(button => button.Select(false));
    }

    public void AllFilterButtonClick(bool value)
    {
      this.allButton.Select(value);
    }

    public void OtherFilterButtonClick(bool value)
    {
      this.filterButtonList.ForEach(button => button.Select(value));
    }

    private void SetupStoredFilterButtons(bool value)
    {
      this.filterButtonList.ForEach(button =>
      {
        if(!filterButtons.ContainsKey(button.gameObject.name))
        {
          button.Select(value);
        }
      });
    }

    private void AddElementFilter(string name)
    {
      switch(name)
      {
      case "Fire":
        // Each case keeps the weapons whose element_id equals that case's id. A name with no case
        // adds nothing.
        this.elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 1));
        break;
      case "Water":
        this.elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 2));
        break;
      case "Wind":
        this.elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 3));
        break;
      case "Light":
        this.elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 4));
        break;
      case "Dark":
        this.elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 5));
        break;
      }
    }

    private void AddWeaponTypeFilter(string name)
    {
      switch(name)
      {
      case "Sword":
        // Same pattern as the element filter, matching on weapon_type_id; names with no case add
        // nothing.
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 1));
        break;
      case "LongSword":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 2));
        break;
      case "Katana":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 3));
        break;
      case "Staff":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 4));
        break;
      case "Bowgun":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 5));
        break;
      case "Ballista":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 6));
        break;
      case "Axe":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 7));
        break;
      case "Spear":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 8));
        break;
      case "Throw":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 9));
        break;
      case "Fist":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 10));
        break;
      case "Grimoire":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 11));
        break;
      case "Scythe":
        this.weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 12));
        break;
      }
    }

    public void OnSubmitButton()
    {
      var validElements = new List<KeyValuePair<int, ClientWeapon>>();
      var elementNames = new[] { "Fire", "Water", "Wind", "Light", "Dark" };
      var weaponTypeNames = new[] { "Sword", "LongSword", "Katana", "Staff", "Bowgun", "Ballista", "Axe", "Spear", "Throw", "Fist", "Grimoire", "Scythe" };
      // These flags choose the branch below. Membership is checked by name, so "All" counts toward
      // neither flag.
      var hasElementFilter = this.filterButtons.Keys.Any(k => elementNames.Contains(k));
      var hasWeaponTypeFilter = this.filterButtons.Keys.Any(k => weaponTypeNames.Contains(k));

      foreach(var key in this.filterButtons.Keys)
      {
        this.AddElementFilter(key);
        this.AddWeaponTypeFilter(key);
      }

      // Both kinds are chosen, so the result is the intersection. For example, with Fire and Sword
      // selected, elementTmp holds the element_id 1 weapons and weaponTypeTmp holds the
      // weapon_type_id 1 weapons. A pair is kept only when it appears in both lists.
      if(hasElementFilter && hasWeaponTypeFilter)
      {
        foreach(var item1 in this.elementTmp)
        {
          foreach(var item2 in this.weaponTypeTmp)
          {
            if(item1.Equals(item2))
            {
              validElements.Add(item2);
            }
          }
        }

        // Only the weapon keys of the sorted result reach the GuildSort.
        sort.Filter(this.Sort(validElements).ToDictionary(m => m.Key, m => m.Value).Keys.ToArray());
      }
      else if(hasElementFilter || hasWeaponTypeFilter)
      {
        // Only one kind of filter is chosen here. Distinct runs before ToDictionary, which would throw on
        // a repeated key.
        this.elementTmp.AddRange(this.weaponTypeTmp);

        sort.Filter(this.Sort(this.elementTmp).Distinct().ToDictionary(m => m.Key, m => m.Value).Keys.ToArray());
      }
      else
      {
        // No element or type key is selected, so every user weapon with a positive userWeapon.id
        // is kept. This branch reads DeckManager.userWeapons directly rather than tmpOrder.
        var tmpList = DeckManager.userWeapons.Where((v, i) => v.Value.userWeapon.id > 0).ToList();
        sort.Filter(this.Sort(tmpList).ToDictionary(m => m.Key, m => m.Value).Keys.ToArray());
      }

      this.elementTmp.Clear();
      this.weaponTypeTmp.Clear();

      // Returns to the top view that matches the status the panel was opened from; any other
      // status sends nothing.
      SingletonMonoBehaviour<ReinforceSceneManager>.TryAction(manager =>
      {
        switch (manager.CurrentStatus)
        {
        case "Sort":
          manager.SendEvent(ReinforceSceneManager.SceneSendKey.Top);
        break;
        case "RemodelSort":
          manager.SendEvent(ReinforceSceneManager.SceneSendKey.RemodelTop);
        break;
        }
      });
    }

    private List<KeyValuePair<int, ClientWeapon>> Sort(List<KeyValuePair<int, ClientWeapon>> list)
    {
      // Uses the selected button's name as the sort key and falls back to "Hp" when no button is
      // selected.
      var keyName = this.selectedSortButton != null ? selectedSortButton.gameObject.name : "Hp";

      return this.SortedList(list, keyName);
    }

    /// <summary>
    /// Element and WeaponType sort ascending by id. Every other known key sorts descending, so the
    /// highest level, rarity or stat comes first. An unknown key sorts by ClientWeapon.hp
    /// descending. LINQ ordering is stable, so tied weapons keep their input order.
    /// </summary>
    public List<KeyValuePair<int, ClientWeapon>> SortedList(List<KeyValuePair<int, ClientWeapon>> list, string key)
    {
      switch(key)
      {
      case "Lv":
        return list.OrderByDescending(n => n.Value.userWeapon.level).ToList();
      case "Element":
        return list.OrderBy(n => n.Value.userWeapon.weapon.element_id).ToList();
      case "WeaponType":
        return list.OrderBy(n => n.Value.userWeapon.weapon.weapon_type_id).ToList();
      case "Rarity":
        return list.OrderByDescending(n => n.Value.userWeapon.weapon.rarity).ToList();
      case "Hp":
        return list.OrderByDescending(n => n.Value.userWeapon.max_hp).ToList();
      case "Lp":
        return list.OrderByDescending(n => n.Value.userWeapon.max_lp).ToList();
      case "Attack":
        return list.OrderByDescending(n => n.Value.userWeapon.attack).ToList();
      case "Hit":
        return list.OrderByDescending(n => n.Value.HitCount).ToList();
      case "FullHit":
        return list.OrderByDescending(n => n.Value.FullHitAttack).ToList();
      case "Break":
        return list.OrderByDescending(n => n.Value.userWeapon.break_value).ToList();
      case "Defense":
        return list.OrderByDescending(n => n.Value.userWeapon.defense).ToList();
      case "Memory":
        return list.OrderByDescending(n => n.Value.userWeapon.affection).ToList();
      case "Karma":
        return list.OrderByDescending(n => n.Value.userWeapon.mature).ToList();
      case "Get":
        return list.OrderByDescending(n => n.Value.userWeapon.id).ToList();
      case "Fav":
        return list.OrderByDescending(n => n.Value.userWeapon.favorite).ToList();
      default:
        return list.OrderByDescending(n => n.Value.hp).ToList();
      }
    }
  }
}
