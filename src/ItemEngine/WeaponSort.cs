/*
 * Keeps the filter and sort choices of a weapon list screen and applies them to the weapon list
 * held by the ItemScene singleton. Setup must run first: it takes a snapshot of the current weapon
 * list keyed by user weapon id, restores the sort button saved in GameData.ItemOrder and sets the
 * filter buttons' visual state. SelectFilterType adds or removes filter names as buttons toggle.
 * OnSubmitButton turns the stored names into a filtered list drawn from the snapshot, orders it by
 * the selected sort key and writes it back. It then rebuilds the weapon UI and hides the sort
 * panel.
 */
namespace ItemEngine
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Nordatro;
  using UnityEngine;

  /// <summary>
  /// Weaponソートクラス
  /// </summary>
  public class WeaponSort : MonoBehaviour
  {
    private GuildEngine.GuildSort sort;
    /// <summary>
    /// Snapshot of the weapon list taken in Setup, keyed by userWeapon.id. Every filter in
    /// OnSubmitButton reads from here rather than from the current WeaponList, so narrowing the
    /// list once and then widening the filter still finds every weapon.
    /// </summary>
    private Dictionary<int, ClientWeapon> tmpOrder;

    /// <summary>
    /// ソートボタン背景On
    /// </summary>
    [SerializeField]
    private Sprite sortBgOnSprite;

    /// <summary>
    /// ソートボタン背景Off
    /// </summary>
    [SerializeField]
    private Sprite sortBgOffSprite;

    /// <summary>
    /// フィルターボタン背景On
    /// </summary>
    [SerializeField]
    private Sprite filterBgOnSprite;

    /// <summary>
    /// フィルターボタン背景Off
    /// </summary>
    [SerializeField]
    private Sprite filterBgOffSprite;

    /// <summary>
    /// Allフィルターボタン
    /// </summary>
    [SerializeField]
    private FilterButton allButton;

    /// <summary>
    /// フィルターボタンのリスト
    /// </summary>
    [SerializeField]
    private List<FilterButton> filterButtonList;

    /// <summary>
    /// ソートボタンのリスト
    /// </summary>
    [SerializeField]
    private List<SortButton> sortButtonList;

    /// <summary>
    /// デフォルトソートボタン
    /// </summary>
    [SerializeField]
    private SortButton defaultSortButton;

    /// <summary>
    /// 格納しているフィルターボタン
    /// </summary>
    private Dictionary<string, FilterButton> filterButtons = new Dictionary<string, FilterButton>();

    /// <summary>
    /// 格納しているソートボタン
    /// </summary>
    private Dictionary<string, SortButton> sortButtons = new Dictionary<string, SortButton>();

    private IEnumerable<KeyValuePair<int, ClientWeapon>> tmpList;

    /// <summary>
    /// 選択されているソートボタン
    /// </summary>
    private SortButton selectedSortButton;

    /// <summary>
    /// Matches gathered during one submit. Because these are fields shared with the Add helpers,
    /// OnSubmitButton clears both at its end so the next submit starts from empty.
    /// </summary>
    private List<KeyValuePair<int, ClientWeapon>> elementTmp = new List<KeyValuePair<int, ClientWeapon>>();
    private List<KeyValuePair<int, ClientWeapon>> weaponTypeTmp = new List<KeyValuePair<int, ClientWeapon>>();

    /// <summary>
    /// WeaponのSort、Filterクラスを生成
    /// </summary>
    public WeaponSort()
    {
    }

    /// <summary>
    /// On時のAssetを取得
    /// </summary>
    public Sprite SortBgOnSprite
    {
      get { return this.sortBgOnSprite; }
    }

    /// <summary>
    /// Off時のAssetを取得
    /// </summary>
    public Sprite SortBgOffSprite
    {
      get { return this.sortBgOffSprite; }
    }

    /// <summary>
    /// On時のAssetを取得
    /// </summary>
    public Sprite FilterBgOnSprite
    {
      get { return this.filterBgOnSprite; }
    }

    /// <summary>
    /// Off時のAssetを取得
    /// </summary>
    public Sprite FilterBgOffSprite
    {
      get { return this.filterBgOffSprite; }
    }

    /// <summary>
    /// フィルターを作成し、格納or削除する
    /// </summary>
    /// <param name="key">ボタンのkey名</param>
    /// <param name="button">ボタン</param>
    /// <param name="selected">選択されたか？</param>
    public void SelectFilterType(string key, FilterButton button, bool selected)
    {
      // Indexer assignment overwrites an existing entry, so selecting the same key twice still
      // leaves a single entry.
      if (selected)
      {
        // なければ生成・格納
        this.filterButtons[key] = button;
      }
      else
      {
        // Remove on a key that is not stored just returns false, so deselecting twice does not
        // throw.
        this.filterButtons.Remove(key);
      }
    }

    /// <summary>
    /// UI画面セットアップ
    /// </summary>
    public void Setup()
    {
      // ディクショナリ生成
      foreach (SortButton button in this.sortButtonList)
      {
        // Sort buttons are keyed by their GameObject name. The same name is saved in
        // GameData.ItemOrder and switched on in SortedList, so button names must match the case
        // labels there.
        this.sortButtons[button.gameObject.name] = button;
      }

      // ToDictionary throws if two weapons share a userWeapon.id, so ids in WeaponList must be
      // unique when Setup runs.
      this.tmpOrder = Nordatro.SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.WeaponList.ToDictionary(m => m.userWeapon.id, m => m);

      // ソートボタンセットアップ
      if (!string.IsNullOrEmpty(Nordatro.GameData.ItemOrder))
      {
        // The indexer throws KeyNotFoundException if the saved name is not one of the buttons in
        // sortButtonList.
        this.selectedSortButton = this.sortButtons[Nordatro.GameData.ItemOrder];
      }
      else
      {
        this.selectedSortButton = this.defaultSortButton;
      }

      this.selectedSortButton.Select(true);

      // フィルターボタンセットアップ
      if (this.filterButtons.ContainsKey("All") || this.filterButtons.Count == 0)
      {
        // With All stored, or nothing stored, All and every listed filter button are switched on
        // here. SetupStoredFilterButtons below then turns off each one that is not itself stored,
        // so with nothing stored every button in filterButtonList ends up off.
        this.AllFilterButtonClick(true);
        this.OtherFilterButtonClick(true);
      }
      else
      {
        // Otherwise only All is turned off here; buttons whose names are stored keep their current
        // state, and only unstored ones are changed below.
        this.AllFilterButtonClick(false);
      }

      // 格納されているフィルターボタンをOff
      this.SetupStoredFilterButtons(false);

      this.SortButtonClick(this.selectedSortButton, true);
    }

    /// <summary>
    /// ソートボタンをクリックした時の処理
    /// </summary>
    /// <param name="button">SortButtonクラス</param>
    /// <param name="value">有効か無効か</param>
    public void SortButtonClick(SortButton button, bool value)
    {
      // Buttons are compared by GameObject name, not by reference, so clicking the button that is
      // already selected changes nothing.
      bool selectButton = button.gameObject.name == this.selectedSortButton.gameObject.name;

      // With value true, the previous button is deselected and the new one selected. The new name
      // is saved to GameData.ItemOrder, which Setup reads back to restore the choice.
      if (!selectButton)
      {
        // 前のをオフに
        this.selectedSortButton.Select(!value);
        this.selectedSortButton = button;
        this.selectedSortButton.Select(value);
        Nordatro.GameData.ItemOrder = button.gameObject.name;
      }
    }

    /// <summary>
    /// ソートボタンを選択できないよう無効にする
    /// </summary>
    /// <param name="value">有効か無効か</param>
    public void SortButtonsEnable(bool value)
    {
      foreach (SortButton button in this.sortButtonList)
      {
        button.Select(false);
      }
    }

    /// <summary>
    /// AllFilter処理
    /// </summary>
    /// <param name="value">有効か無効か</param>
    public void AllFilterButtonClick(bool value)
    {
      this.allButton.Select(value);
    }

    /// <summary>
    /// Allフィルター以外のフィルターボタンをクリックした時の処理
    /// </summary>
    /// <param name="value">有効か無効か</param>
    public void OtherFilterButtonClick(bool value)
    {
      foreach (FilterButton button in this.filterButtonList)
      {
        button.Select(value);
      }
    }

    /// <summary>
    /// 格納されているフィルターボタンの状態をセットアップ
    /// </summary>
    /// <param name="value">選択状態</param>
    private void SetupStoredFilterButtons(bool value)
    {
      foreach (FilterButton button in this.filterButtonList)
      {
        // Only buttons whose GameObject name is not a stored filter key are changed; stored ones
        // keep their current selection.
        if (!this.filterButtons.ContainsKey(button.gameObject.name))
        {
          button.Select(value);
        }
      }
    }

    // 元素
    private void AddElementFilter(string name)
    {
      // Appends to elementTmp every snapshot entry whose element_id equals the number paired with
      // the name. Names outside these five cases add nothing, which lets OnSubmitButton pass every
      // stored key to both this method and AddWeaponTypeFilter.
      switch (name)
      {
        case "Fire":
          elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 1));
          break;

        case "Water":
          elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 2));
          break;

        case "Wind":
          elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 3));
          break;

        case "Light":
          elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 4));
          break;

        case "Dark":
          elementTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.element_id == 5));
          break;

      }
    }

    // 武器種
    private void AddWeaponTypeFilter(string name)
    {
      // Same pattern for weapon_type_id, with twelve names mapped to ids 1 to 12. A key such as
      // "Fire" or "All" matches no case and adds nothing.
      switch (name)
      {
        case "Sword":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 1));
          break;

        case "LongSword":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 2));
          break;

        case "Katana":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 3));
          break;

        case "Staff":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 4));
          break;

        case "Bowgun":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 5));
          break;

        case "Ballista":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 6));
          break;

        case "Axe":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 7));
          break;

        case "Spear":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 8));
          break;

        case "Throw":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 9));
          break;

        case "Fist":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 10));
          break;

        case "Grimoire":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 11));
          break;

        case "Scythe":
          weaponTypeTmp.AddRange(tmpOrder.Where((v, i) => v.Value.userWeapon.weapon.weapon_type_id == 12));
          break;
      }
    }

    /// <summary>
    /// Filterを適応させる
    /// </summary>
    public void OnSubmitButton()
    {
      List<KeyValuePair<int, ClientWeapon>> allFilterTmp = new List<KeyValuePair<int, ClientWeapon>>();
      // These name arrays must stay in step with the case labels of AddElementFilter and
      // AddWeaponTypeFilter. A name handled there but missing here would add entries without
      // setting the flag that picks the branch below.
      string[] elementNames = { "Fire", "Water", "Wind", "Light", "Dark" };
      string[] weaponTypeNames = { "Sword", "LongSword", "Katana", "Staff", "Bowgun", "Ballista", "Axe", "Spear", "Throw", "Fist", "Grimoire", "Scythe" };
      // The two flags set how the names combine: names within one category are joined as OR, since
      // each adds its own matches, and the two categories are joined as AND.
      bool hasElementFilter = this.filterButtons.Keys.Any(k => elementNames.Contains(k));
      bool hasWeaponTypeFilter = this.filterButtons.Keys.Any(k => weaponTypeNames.Contains(k));

      foreach (string key in this.filterButtons.Keys)
      {
        this.AddElementFilter(key);
        this.AddWeaponTypeFilter(key);
      }

      // Keeps an entry when it appears in both lists. KeyValuePair equality compares Key and Value
      // field by field, and both lists hold pairs taken from the same tmpOrder, so the same weapon
      // matches itself. Example: with Fire and Sword stored, elementTmp holds the weapons with
      // element_id 1 and weaponTypeTmp those with weapon_type_id 1, and only weapons with both
      // survive. The work is elementTmp.Count times weaponTypeTmp.Count comparisons.
      if (hasElementFilter && hasWeaponTypeFilter)
      {
        foreach (KeyValuePair<int, ClientWeapon> e in elementTmp)
        {
          foreach (KeyValuePair<int, ClientWeapon> w in weaponTypeTmp)
          {
            if (e.Equals(w))
            {
              allFilterTmp.Add(w);
            }
          }
        }
          
        Debug.Log("sort後のカウント1: " + allFilterTmp.Count);

        // The id-keyed ToDictionary would throw on a repeated key. A weapon has one element_id and
        // one weapon_type_id and each name is stored once, so each weapon appears at most once in
        // each list and once in the result.
        Nordatro.SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.WeaponList =
          this.Sort(allFilterTmp.ToDictionary(m => m.Key, m => m.Value).Values.ToList());
      }
      else if (hasElementFilter || hasWeaponTypeFilter)
      {
        // In this branch only one category is stored, so one list is empty and this just gathers
        // that category's matches. For example, Fire and Water stored gives every weapon with
        // element_id 1 or 2. Distinct then drops repeated pairs before the id-keyed ToDictionary.
        elementTmp.AddRange(weaponTypeTmp);

        Debug.Log("sort後のカウント2: " + elementTmp.Count);
        Nordatro.SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.WeaponList = 
          this.Sort(elementTmp.Distinct().ToDictionary(m => m.Key, m => m.Value).Values.ToList());
      }
      else if (filterButtons.Count > 0 && !filterButtons.ContainsKey("All"))
      {
        // Reached when keys are stored but none of them is All or a known element or weapon type
        // name; the result is an empty list.
        Nordatro.SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.WeaponList = new List<ClientWeapon>();
      }
      else
      {
        // With no filter chosen, or with All chosen, the full snapshot in tmpOrder is used rather
        // than the current WeaponList. Entries with id 0 or less are dropped before sorting.
        var sortWeapon = this.tmpOrder.Values.Where((v, i) => v.userWeapon.id > 0).ToList();
        Nordatro.SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.WeaponList = this.Sort(sortWeapon);
      }
        
      // UI再生成
      Nordatro.SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.MakeWeapons();

      // Clearing after use keeps the next submit from appending to this submit's matches.
      elementTmp.Clear();
      weaponTypeTmp.Clear();
      // Hides the sort panel once the list has been rebuilt.
      Nordatro.SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SortParts.TweenEnable(false);
      Nordatro.SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SortParts.gameObject.SetActive(false);
    }

    /// <summary>
    /// ソートを適応させる
    /// </summary>
    private List<ClientWeapon> Sort(List<ClientWeapon> list)
    {
      // The selected button's GameObject name is the sort key, so the button names must match the
      // case labels in SortedList.
      string key = this.selectedSortButton.gameObject.name;
      return this.SortedList(list, key);
    }

    /// <summary>
    /// 受け取った武器のリストをソートして返す
    /// </summary>
    /// <param name="list">ソートしたいClientWeaponのリスト</param>
    /// <param name="key">ソートキー名</param>
    /// <returns>ソートされたClientWeaponのリスト</returns>
    public List<ClientWeapon> SortedList(List<ClientWeapon> list, string key)
    {
      // Each case builds a new list with OrderBy or OrderByDescending, so the caller's list is not
      // reordered. These LINQ sorts are stable, so weapons with equal values keep their input
      // order. Element and WeaponType sort ascending by id; every other key sorts descending, with
      // larger values first.
      switch (key)
      {
        // Lv順
        case "Lv":
          list = list.OrderByDescending(n => n.userWeapon.level).ToList();
          break;

          // 属性順
        case "Element":

          list = list.OrderBy(n => n.userWeapon.weapon.element_id).ToList();

          break;

        // 武器順
        case "WeaponType":
          list = list.OrderBy(n => n.userWeapon.weapon.weapon_type_id).ToList();
          break;

        // レアリティ
        case "Rarity":
          // Returns at once instead of breaking, with the same result as the other cases.
          return list = list.OrderByDescending(n => n.userWeapon.weapon.rarity).ToList();

        // HP
        case "Hp":
          list = list.OrderByDescending(n => n.userWeapon.max_hp).ToList();
          break;

        // LP
        case "Lp":
          list = list.OrderByDescending(n => n.userWeapon.max_lp).ToList();
          break;

        // 攻撃力
        case "Attack":
          list = list.OrderByDescending(n => n.userWeapon.attack).ToList();
          break;

        // 斬撃回数
        case "Hit":
          // HitCount, and FullHitAttack below, are read from ClientWeapon itself rather than from
          // userWeapon.
          list = list.OrderByDescending(n => n.HitCount).ToList();
          break;

        // フルヒット
        case "FullHit":
          list = list.OrderByDescending(n => n.FullHitAttack).ToList();
          break;

        // 打破値
        case "Break":
          list = list.OrderByDescending(n => n.userWeapon.break_value).ToList();
          break;

        // 防御力
        case "Defense":
          list = list.OrderByDescending(n => n.userWeapon.defense).ToList();
          break;

        // 思い出
        case "Memory":
          list = list.OrderByDescending(n => n.userWeapon.affection).ToList();
          break;

        // 業
        case "Karma":
          list = list.OrderByDescending(n => n.userWeapon.mature).ToList();
          break;

        // 武器入手順
        case "Get":
          list = list.OrderByDescending(n => n.userWeapon.id).ToList();
          break;

        // お気に入り
        case "Fav":
          list = list.OrderByDescending(n => n.userWeapon.favorite).ToList();
          break;

        // デフォルト
        default:
          // Any key not listed above, including a misspelled button name, falls back to descending
          // hp read from ClientWeapon, not userWeapon.max_hp.
          list = list.OrderByDescending(n => n.hp).ToList();
          break;

      }

      return list;
    }
  }
}
