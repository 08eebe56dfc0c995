using UnityEngine;
using UnityEngine.EventSystems;

namespace CollectionEngine.UI
{
	/// <summary>
	/// The weapon book as rows of an InfiniteScroll: row i shows CollectionScene.Data.SliceWeapons[i]
	/// on every IWeaponScrollItem of the row (the weapons, or the rarity bar of a header row). In the
	/// depot only owned weapons are listed.
	/// </summary>
	[RequireComponent(typeof(InfiniteScroll))]
	public class WeaponScroll : UIBehaviour, IInfiniteScrollSetup
	{
		private InfiniteScroll scroll;

		private InfiniteScroll Scroll
		{
			get { return scroll != null ? scroll : (scroll = GetComponent<InfiniteScroll>()); }
		}

		/// <summary>
		/// Builds the rows from the current filter and shows them from the top.
		/// </summary>
		public void Setup()
		{
			CollectionScene.Data.CreateSortWeaponBaseSet(CollectionScene.State.IsStorage);
			Scroll.Setup(CollectionScene.Data.SliceWeapons.Count);
		}

		/// <summary>
		/// Builds the rows again and redraws them, for example after a status screen or a depot
		/// change; does nothing before the weapons are loaded.
		/// </summary>
		public void Refresh()
		{
			if (CollectionScene.Data.UserWeapons == null) return;
			Setup();
		}

		void Update()
		{
			// A reset of the depot's pending moves (StorageAction) asks for the rows again.
			if (!CollectionScene.State.WeaponListUpdate) return;
			CollectionScene.State.WeaponListUpdate = false;
			Refresh();
		}

		public void OnPostSetupItems()
		{
			Scroll.onUpdateItem.AddListener(OnUpdateItem);
		}

		public void OnUpdateItem(int itemCount, GameObject obj)
		{
			var slices = CollectionScene.Data.SliceWeapons;
			if (itemCount < 0 || slices.Count <= itemCount)
			{
				obj.SetActive(false);
				return;
			}
			obj.SetActive(true);
			var data = slices[itemCount];
			foreach (var item in obj.GetComponentsInChildren<IWeaponScrollItem>(true))
			{
				item.Setup(data);
			}
		}
	}
}
