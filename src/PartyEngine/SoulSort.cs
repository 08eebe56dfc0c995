/*
 * Drives the soul sort and filter panel. It keeps a snapshot of the soul list keyed by userJob.id,
 * so every filter starts from the full set rather than from an already narrowed list. Element and
 * weapon type filters are each a single id where 0 means off, and each group allows one selection
 * at a time. The sort choice is identified by the sort button's GameObject name and saved in
 * GameData.PartySoulOrder. Setup must run before OnSubmitButton, because Setup chooses the sort
 * button that Sort reads; submit then filters the snapshot, sorts it, writes it back to
 * SoulListUI, rebuilds the list and hides the panel.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Model;
using Nordatro;

namespace PartyEngine
{
	public class SoulSort : MonoBehaviour
	{
		[SerializeField] private SoulFilterButton allButton;
		[SerializeField] private List<SoulFilterButton> filterButtonList;

        //Filter Button Sprites
        [SerializeField] private Sprite filterBgOnSprite;
        [SerializeField] private Sprite filterBgOffSprite;
        [SerializeField] private Sprite sortBgOnSprite;
        [SerializeField] private Sprite sortBgOffSprite;

        [SerializeField] private List<SoulSortButton> sortButtonList;
		[SerializeField] private SoulSortButton defaultSortButton;
		private Dictionary<string, SoulFilterButton> filterButtons = new Dictionary<string, SoulFilterButton>();
		[SerializeField] private List<SoulFilterButton> elementButtons = new List<SoulFilterButton>();
		[SerializeField] private List<SoulFilterButton> weaponTypeButtons = new List<SoulFilterButton>();
		private Dictionary<string, SoulSortButton> sortButtons = new Dictionary<string, SoulSortButton>();
		
		/// <summary>
		/// 0 means no element filter; SelectFilterType and RemoveFilterType set it, and
		/// OtherFilterButtonClick resets it.
		/// </summary>
		private int selectedElementId;
		private int selectedWeaponTypeId;
		private int border;

        public enum FilterType
		{
			Element,
			WeaponType
		}

        public Sprite FilterBgOnSprite
        {
            get { return filterBgOnSprite; }
        }

        public Sprite FilterBgOffSprite
        {
            get { return filterBgOffSprite; }
        }

        public Sprite SortBgOnSprite
        {
            get { return sortBgOnSprite; }
        }

        public Sprite SortBgOffSprite
        {
            get { return sortBgOffSprite; }
        }
        
		/// <summary>
		/// Clears both filter selections and sets every button in filterButtonList to the given
		/// state.
		/// </summary>
		public void OtherFilterButtonClick(bool value)
		{
			selectedWeaponTypeId = 0;
			selectedElementId    = 0;
			foreach (SoulFilterButton button in filterButtonList)
			{
				button.Select(value);
            }
		}

		public void AllFilterButtonClick(bool value)
		{
			allButton.Select(value);
		}

		private SoulSortButton selectedSortButton;

		private List<KeyValuePair<int, ClientJob>> elementTmp = new List<KeyValuePair<int, ClientJob>>();
		private List<KeyValuePair<int, ClientJob>> weaponTypeTmp = new List<KeyValuePair<int, ClientJob>>();

		/// <summary>
		/// Unfiltered snapshot of the soul list keyed by userJob.id; Setup and OnSubmitButton
		/// rebuild it only when it is null.
		/// </summary>
		private Dictionary<int, ClientJob> tmpOrder = new Dictionary<int, ClientJob>();
		
		public void SoulListCacheClear()
		{
			// Setting null makes the next Setup or submit rebuild the snapshot from the current
			// SoulList.
			tmpOrder = null;
		}

		/// <summary>
		/// Registers sort buttons by GameObject name, overwriting entries on repeat calls, then
		/// restores the saved sort; a saved name that matches no button throws
		/// KeyNotFoundException.
		/// </summary>
		public void Setup()
		{
			foreach (SoulSortButton button in sortButtonList)
			{
				string buttonName = button.gameObject.name;
				sortButtons[buttonName] = button;
			}

			if (string.IsNullOrEmpty(GameData.PartySoulOrder))
			{
				selectedSortButton = defaultSortButton;
			}
			else
			{
				selectedSortButton = sortButtons[GameData.PartySoulOrder];
			}

			selectedSortButton.Select(true);

			if (tmpOrder == null)
			{
				// Nulls are removed first because the key selector dereferences m.userJob; two
				// souls with the same id would make ToDictionary throw.
				PartyScene.Instance.SoulListUI.SoulList.RemoveAll(v => v == null);
				tmpOrder =
					new Dictionary<int, ClientJob>(PartyScene.Instance.SoulListUI.SoulList.ToDictionary(m => m.userJob.id,
						m => m));
			}

			AllFilterButtonClick(false);
			// The selected button is passed back to SortButtonClick, which sees the same name and
			// changes nothing, so this only leaves the selection as it is.
			SortButtonClick(selectedSortButton, true);
		}

        /// <summary>
        /// Ids of 0 or below are ignored. Pressing the selected id again turns that filter off; a
        /// new id clears every other button in its group. For example, with element 2 selected,
        /// pressing 3 deselects button 2 and stores 3, and pressing 3 again stores 0.
        /// </summary>
        public void SelectFilterType(FilterType type, int filterId)
        {
            if (filterId <= 0)
                return;

            switch (type)
            {
                case FilterType.Element:
                {
                    if (filterId == selectedElementId)
                    {
                        selectedElementId = 0;
                    }
                    else
                    {
                        var otherList = elementButtons.Where(v => v.ButtonId != filterId);
                        foreach (var button in otherList)
                        {
                            button.Select(false);
                        }
                        selectedElementId = filterId;
                    }
                    break;
                }
                case FilterType.WeaponType:
                {
                    if (filterId == selectedWeaponTypeId)
                    {
                        selectedWeaponTypeId = 0;
                    }
                    else
                    {
                        var otherList = weaponTypeButtons.Where(v => v.ButtonId != filterId);
                        foreach (var button in otherList)
                        {
                            button.Select(false);
                        }
                        selectedWeaponTypeId = filterId;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Clears a filter only when the released id is the one currently stored, so releasing a
        /// stale button leaves the active filter alone.
        /// </summary>
        public void RemoveFilterType(FilterType type, int filterId)
        {
            switch (type)
            {
                case FilterType.Element:
                {
                    if (selectedElementId == filterId)
                    {
                        selectedElementId = 0;
                    }
                    break;
                }
                case FilterType.WeaponType:
                {
                    if (selectedWeaponTypeId == filterId)
                    {
                        selectedWeaponTypeId = 0;
                    }
                    break;
                }
            }

        }

		public void OnSubmitButton()
		{
			if (tmpOrder == null)
			{
				PartyScene.Instance.SoulListUI.SoulList.RemoveAll(v => v == null);
				tmpOrder =
					new Dictionary<int, ClientJob>(PartyScene.Instance.SoulListUI.SoulList.ToDictionary(m => m.userJob.id,
						m => m));
			}

			// With both filters set, a soul must pass both tests to stay.
			if (selectedElementId > 0 && selectedWeaponTypeId > 0)
			{
                PartyScene.Instance.SoulListUI.SoulList =
					tmpOrder.Where(v => v.Value.userJob.job.IsGoodElement(selectedElementId,border) 
                        && v.Value.userJob.job.IsGoodWeaponType(selectedWeaponTypeId,border))
						.ToDictionary(m => m.Key, m => m.Value)
						.Values.ToList();
			}
			else if (selectedElementId > 0)
			{
                PartyScene.Instance.SoulListUI.SoulList =
					tmpOrder.Where(v => v.Value.userJob.job.IsGoodElement(selectedElementId,border))
						.ToDictionary(m => m.Key, m => m.Value)
						.Values.ToList();
			}
			else if (selectedWeaponTypeId > 0)
			{
                PartyScene.Instance.SoulListUI.SoulList =
					tmpOrder.Where(v => v.Value.userJob.job.IsGoodWeaponType(selectedWeaponTypeId,border))
						.ToDictionary(m => m.Key, m => m.Value)
						.Values.ToList();
			}
			else
			{
				PartyScene.Instance.SoulListUI.SoulList = tmpOrder.Values.ToList();
			}

            // If the filters leave no souls, the whole snapshot is shown instead, taken in
            // dictionary order without sorting.
            if (PartyScene.Instance.SoulListUI.SoulList.Count > 0)
            {
                PartyScene.Instance.SoulListUI.SoulList =
                    Sort(PartyScene.Instance.SoulListUI.SoulList);
            }
            else
            {
                PartyScene.Instance.SoulListUI.SoulList = tmpOrder.Values.ToList();
            }

            // MakeSouls rebuilds the list from the new SoulList, and the panel tweens out and is
            // then deactivated.
            PartyScene.Instance.SoulListUI.MakeSouls();
            PartyScene.Instance.GeneralUI.SoulSortParts.TweenEnable(false);
            PartyScene.Instance.GeneralUI.SoulSortParts.gameObject.SetActive(false);
        }

		/// <summary>
		/// The sort key is the selected button's GameObject name, the same string stored in
		/// GameData.PartySoulOrder.
		/// </summary>
		private List<ClientJob> Sort(List<ClientJob> list)
		{
			string key = selectedSortButton.gameObject.name;
			return SortedList(list, key);
		}

		/// <summary>
		/// Re-sorts the snapshot by the saved order; with nothing saved, SoulList is left as it
		/// was.
		/// </summary>
		public void DefaultSort()
		{
			if (!string.IsNullOrEmpty(GameData.PartySoulOrder))
			{
				PartyScene.Instance.SoulListUI.SoulList = SortedList(tmpOrder.Values.ToList(), GameData.PartySoulOrder);
			}
		}

		/// <summary>
		/// Most keys sort descending with a higher id first on ties; for Lv, souls at level 10 id
		/// 5, level 10 id 8 and level 12 id 1 come out as id 1, id 8, id 5. Kana sorts ascending
		/// with no tiebreak, Good scores against the element and weapon type of the current party
		/// pair's weapon, and an unknown key falls back to the newest id first.
		/// </summary>
		private List<ClientJob> SortedList(List<ClientJob> list, string key)
		{
			switch (key)
			{
				case "Lv":
					return list.OrderByDescending(n => n.userJob.level).ThenByDescending(n => n.userJob.id)
						.ToList();
				case "Class":
					return list.OrderByDescending(n => n.userJob.job.rarity).ThenByDescending(n => n.userJob.id)
						.ToList();
				case "SkillCount":
					return list.OrderByDescending(n => n.userJob.job.job_skills.Length).ThenByDescending(n => n.userJob.id)
						.ToList();
				case "Kana":
					return list.OrderBy(n => n.userJob.job.kana)
						.ToList();
				case "Get":
					return list.OrderByDescending(n => n.userJob.id)
						.ToList();
				case "Good":
					Weapon w = PartyScene.Instance.PartySelectPair.Weapon.weapon;
					return list.OrderByDescending(n => n.userJob.job.GoodValue(w.element_id, w.weapon_type_id))
						.ToList();
				default:
					return list.OrderByDescending(n => n.userJob.id)
						.ToList();
			}
		}

		/// <summary>
		/// Buttons are compared by GameObject name, so pressing the already selected button does
		/// nothing and a sort can never be turned off. Otherwise the old button is set to the
		/// opposite of value, the new one to value, and its name is saved as the order.
		/// </summary>
		public void SortButtonClick(SoulSortButton button, bool value)
		{
			bool same = button.gameObject.name == selectedSortButton.gameObject.name;

			if (!same)
			{
				selectedSortButton.Select(!value);
				selectedSortButton = button;
				selectedSortButton.Select(value);

				GameData.PartySoulOrder = button.gameObject.name;
			}
		}
	}
}
