/*
 * Switches the materia picker between a list layout and a grid layout, keeping the matching
 * reusable scroll sized to the sorted materia count. The layout choice, label mode and sort order
 * live in GameData, so Setup reads them on every call. ChangeGrid and SortClose rebuild through
 * Setup, while Refresh only resizes or redraws.
 */
using UnityEngine;
using System.Collections.Generic;
using Model;
using Materia;
using UnityEngine.UI;
using Materia.UI;
using Nordatro;
using Nordatro.Sort;

namespace WeaponStatus.UI
{
	public class MateriaList : MonoBehaviour {
		[SerializeField]
		private GameObject listView;
		[SerializeField]
		private GameObject gridView;
		[SerializeField]
		private ReuseScroll listScroll;
		[SerializeField]
		private ReuseScroll gridScroll;

		[SerializeField]
		private Image viewButton;
		[SerializeField]
		private Image viewLabel;

		[SerializeField]
		private Image gridButton;
		[SerializeField]
		private Image sortButton;

		[SerializeField]
		private Sprite[] gridSprites;
		[SerializeField]
		private Sprite[] sortSprites;
		[SerializeField]
		private Sprite[] labelSprites;

		private List<MateriaGridItem> gridItems = new List<MateriaGridItem>();

		private List<MateriaListItem> listItems = new List<MateriaListItem>();
		
		public void SetActive(bool value)
		{
			gameObject.SetActive (value);
		}

		public void Setup()
		{
			int[] equipable = StatusManager.Data.CreateSortMaterias ();

			if (GameData.MateriaDefaultGrid) {
				// Sprite index 1 is the grid state and 0 the list state, for both buttons.
				gridButton.sprite = gridSprites [1];
				gridButton.SetNativeSize ();
				sortButton.sprite = sortSprites [1];
				sortButton.SetNativeSize ();
				listView.SetActive (false);
				gridView.SetActive (true);
				var item = gridScroll.ItemBase.GetComponent<MateriaGridItem> ();
				int iconCount = item.IconCount;

				gridScroll.InitPanel();
				// Rows = materia count / cells per row, rounded up. For example, 10 ids with 4
				// cells gives 3 rows, the last one partly filled.
				gridScroll.Setup(Mathf.CeilToInt((float)equipable.Length/(float)iconCount),0);
				gridItems.Clear();
				// The row components are cached so SetGridLabel can reach them directly.
				foreach (RectTransform t in gridScroll.ListItems)
				{
					var content = t.GetComponent<MateriaGridItem>();
					gridItems.Add(content);
				}
				SetGridLabel (GameData.MateriaDefaultView);
			} else {
				gridButton.sprite = gridSprites [0];
				gridButton.SetNativeSize ();
				sortButton.sprite = sortSprites [0];
				sortButton.SetNativeSize ();
				listView.SetActive (true);
				gridView.SetActive (false);

				listScroll.InitPanel();
				listScroll.Setup(equipable.Length,0);
				listItems.Clear();
				foreach (RectTransform t in listScroll.ListItems)
				{
					var content = t.GetComponent<MateriaListItem>();
					listItems.Add(content);
				}

				SetGridLabel (GridViewLabel.None);
			}
		}

		public void Refresh()
		{
			var equipable = StatusManager.Data.CreateSortMaterias ();
			if (listView.activeSelf)
			{
				// A changed count needs Reset to resize the scroll; an unchanged count only needs
				// the existing rows redrawn.
				if (listScroll.ListCount != equipable.Length)
				{
					listScroll.Reset(equipable.Length);
				}else
				{
					listScroll.Refresh();
				}
			} 
			if (gridView.activeSelf)
			{
				var item = gridScroll.ItemBase.GetComponent<MateriaGridItem> ();
				int iconCount = item.IconCount;
				int count = Mathf.CeilToInt((float)equipable.Length/(float)iconCount);
				if (gridScroll.ListCount != count)
				{
					gridScroll.Reset(count);
				}else
				{
					gridScroll.Refresh();
				}
			}
		}

		private void SetGridLabel(GridViewLabel label)
		{
			if (label == GridViewLabel.None)
			{
				viewButton.gameObject.SetActive(false);
				return;
			}else
			{
				viewButton.gameObject.SetActive(true);
			}
			string labelName = label.ImageName ();
			// The label sprite is the entry in labelSprites whose name matches the label's image
			// name.
			viewLabel.sprite = GenericExtensions.FindData<Sprite> (labelSprites, (sp) => {
				return sp.name == labelName;
			});
			viewLabel.SetNativeSize ();
			// Labels go to the cached rows only while the grid scroll is active.
			if (gridScroll.isActiveAndEnabled) {
				for (int i = 0; i < gridItems.Count; i++) {
					gridItems [i].ShowLabel (label);
				}
			}
		}

		public void ChangeGrid()
		{
			Nordatro.GameData.MateriaDefaultGrid = !Nordatro.GameData.MateriaDefaultGrid;
			Setup ();
		}

		public void ChangeView()
		{
			var label = Nordatro.GameData.MateriaDefaultView.Next ();
			Nordatro.GameData.MateriaDefaultView = label;
			SetGridLabel (label);
		}

		public void SortMenu()
		{
			var order = StatusManager.Data.MateriaSort;
			StatusManager.UI.MateriaSort.Show(order, SortClose);
		}

		private void SortClose(Nordatro.Sort.MateriaSort sort)
		{
			// A null sort leaves the order and layout as they are.
			if (sort == null)
			{
				return;
			}
			var data = StatusManager.Data;
			data.MateriaSort = sort;
			Nordatro.GameData.MateriaDefaultOrder = sort.order;
			Setup ();
		}

		public void OnBack()
		{
			StatusManager.State.SlotNumber = 0;
		}
	}
}
