/*
 * Builds the scrollable list of the user's weapons for guild lending on top of the shared
 * Menu.Maker base. The first call copies the user's weapons, applies the saved sort order, splits
 * them into display pages and instantiates one parent object per weapon. Later calls only
 * re-enable the camera widget and scroll camera. Parents are stored in parentList by user weapon
 * id, which GuildWeaponParent uses to attach its visible contents. Sort reorders those existing
 * parents in the grid.
 */
using System.Linq;
using System.Collections.Generic;
using Global;
using Nordatro;
using UnityEngine;

namespace GuildEngine
{
	public class GuildWeaponMaker : Menu.Maker<GuildWeaponMaker>
	{
		[SerializeField]
		private GuildWeaponScrollBar scrollbar;
		
		public void MakeWeaponsUGUI()
		{
			// An empty parentList means nothing has been built yet. Copying
			// DeckManager.userWeapons into a new dictionary lets the sort replace weaponList
			// without altering the source.
			if (parentList.Count == 0)
			{
				weaponList = new Dictionary<int, ClientWeapon>(DeckManager.userWeapons);
				
				FirstSortAction();
				
				weaponLists = Menu.ClientDataUtil.WeaponListSplitter(weaponList, defaultDisplayCount);
				filteredWeaponList = weaponList;
				
				BeforeMakeAction();
				
				MakeParents(weaponList);
			}
			else
			{
				MiddleAction();
				EndAction();
			}
			
			// Both paths reset the general camera and then start the coroutine that fits the
			// scroll camera.
			SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ResetCamera();
			StartCoroutine(SingletonMonoBehaviour<GuildWeaponMaker>.Instance.ScrollCameraFit());
		}
		
		public override void EndAction() {}
		
		public override void FirstSortAction()
		{
			// The format is "kind,bool", as written by GuildWeaponSortButton. A null or empty
			// string keeps the copied order.
			var dataString = Nordatro.GameData.GuildWeaponOrder;
			if (!string.IsNullOrEmpty(dataString))
			{
				var sort = new Menu.WeaponSort(weaponList);
				var kind = EnumCommon.Parse<Menu.WeaponSort.SortKind>(dataString.Split(',')[0]);
				var isAsk = bool.Parse(dataString.Split(',')[1]);
				
				weaponList = sort.SortDict(kind, isAsk);
			}
		}
		
		protected override void MakeParents(Dictionary<int, ClientWeapon> weapons)
		{
			foreach (var wc in weapons.Values.Select((v, i) => new { v, i }))
			{
				var weapon = wc.v;
				var welem = Instantiate<GameObject>(parentPrefab);
				// Each parent goes under objectsParent at unit scale and the origin, and
				// GridReposition lays them out afterwards.
				welem.transform.parent = objectsParent.transform;
				welem.transform.localScale = Vector3.one;
				welem.transform.localPosition = Vector3.zero;
				
				welem.GetComponent<UIDragCamera>().draggableCamera = scrollCameraObject.GetComponent<UIDraggableCamera>();
				welem.GetComponent<FormationEngine.OpenWeaponDetail>().uniqueId = weapon.userWeapon.id;
				welem.GetComponent<GuildWeaponParent>().Weapon = weapon;
				
				// Keyed by user weapon id, the same key GuildWeaponParent uses to find its parent.
				parentList.Add(weapon.userWeapon.id, welem);
			}
			
			GridReposition();
			StartCoroutine(ScrollCameraFit());
		}
		
		/// <summary>
		/// Compares numerically when both names parse as decimals, so "9" comes before "10".
		/// Otherwise it falls back to string comparison, where "10" sorts before "9".
		/// </summary>
		public static int SortByNumericName(Transform a, Transform b)
		{
			decimal aNumber, bNumber;
			if (decimal.TryParse(a.name, out aNumber) && 
			    decimal.TryParse(b.name, out bNumber))
			{
				return aNumber.CompareTo(bNumber);
			}

			return string.Compare(a.name, b.name);
		}
		
		public override void MiddleAction()
		{
			SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.CameraWidgetEnable(true);
			SingletonMonoBehaviour<GuildSceneManager>.Instance.GeneralUI.ScrollCameraActive(true);
		}
		
		public override void BeforeMakeAction() {}
		
		public override void GridReposition()
		{
			var grid = objectsParent.GetComponent<UIGrid>();
			// The reposition callback sets repositionEnd. Clearing onCustomSort leaves the grid's
			// own ordering, and each cell is 130 units high.
			UIGrid.OnReposition onReposition = new UIGrid.OnReposition(() => repositionEnd = true);
			
			grid.cellHeight = 130f;
			
			grid.onCustomSort = null;
			grid.onReposition = onReposition;
			grid.repositionNow = true;
			// Zeroing the scroll bar's positions makes it re-measure the list on its next Update.
			scrollbar.ResetPosition();
		}
		
		/// <summary>
		/// Reorders the existing parent objects rather than rebuilding them, then sets up the
		/// camera again.
		/// </summary>
		public void Sort(Menu.WeaponSort.SortKind kind, bool isAsk)
		{
			var sort = new Menu.WeaponSort(objectsParent.GetComponent<UIGrid>(), parentList, DeckManager.userWeapons);
			sort.Sort(kind, isAsk);
			
			SetupCamera();
		}
	}
}
