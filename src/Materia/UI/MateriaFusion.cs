/*
 * Fusion screen showing the master materia from manager state, a reusable grid of candidate
 * materias, and a before and after purity preview. Update watches the manager's selection count,
 * recomputes the preview when it changes, and blocks the fusion button while nothing is selected.
 * Setup rebuilds the grid from a sorted list and must run before the label or preview can be
 * shown. The sort menu saves a new order and reruns Setup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Global.UI;
using Nordatro;
using Nordatro.Sort;

namespace Materia.UI
{
	public class MateriaFusion: MonoBehaviour
	{
		[SerializeField] private MateriaListParts masterMateria;
		[SerializeField] private ReuseScroll reuseScroll;
		[SerializeField] private ButtonEvent fusionButton;
		[SerializeField] private Material grayscale;
		[SerializeField] private Text beforeKarat;
		[SerializeField] private Text afterKarat;
		[SerializeField] private Image beforeEffect;
		[SerializeField] private Image afterEffect;
		[SerializeField] private Image viewLabel;
		[SerializeField] private Sprite[] labelSprites;

		/// <summary>
		/// This is static, so the chosen grid label carries over between instances of this screen.
		/// </summary>
		public static GridViewLabel GridViewLabel = GridViewLabel.Level;
		public bool HighestKarat { get; private set; }

		private MateriaListType listType;
		private int masterIconId;
		private int selectCount;
		private List<MateriaGridItem> gridItems = new List<MateriaGridItem>();

		private void Update()
		{
			// Pending-icon polling: masterIconId is cleared once SetIcon accepts the sprite.
			if (0 < masterIconId) {
				if (masterMateria.SetIcon(MateriaManager.Asset.GetMateriaIcon(masterIconId), false)) {
					masterIconId = 0;
				}
			}
			// This runs only while the button is active. selectCount caches the last seen count,
			// so UpdateGrowth runs only when the selection changes.
			if (fusionButton.IsActive) {
				if (selectCount != MateriaManager.Data.SelectUserMateriaIds.Count) {
					selectCount = MateriaManager.Data.SelectUserMateriaIds.Count;
					UpdateGrowth();
				}
				bool taboo = 0 == selectCount;
				// The button is touched only when its state differs, so the material is not
				// swapped every frame.
				if (fusionButton.IsTaboo != taboo) {
					fusionButton.SetTaboo(taboo);
					fusionButton.SetMaterial(taboo ? grayscale : null);
				}
			}
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Setup(MateriaListType type)
		{
			listType = type;
			var masterId = MateriaManager.State.UserMaterialId;
			Model.UserMaterial uMaterial = MateriaManager.Data.GetUserMaterial(masterId);
			masterMateria.Setup(uMaterial, true, false, false);
			masterMateria.EnableClick(false);
			masterMateria.EnableShadow(false);
			masterIconId = uMaterial.material_id;
			MateriaManager.Asset.LoadMateriaIconEnqueue(uMaterial.material_id);
			masterMateria.SetIcon(MateriaManager.Asset.GetMateriaIcon(uMaterial.material_id), false);

			// The master's material id and user id are passed along with the list type to build
			// the candidate array.
			var materias = MateriaManager.Data.CreateSortMaterias(listType, uMaterial.material_id, uMaterial.id);

			var scroll = reuseScroll.ItemBase.GetComponent<MateriaGridItem>();
			reuseScroll.InitPanel();
			// The row count is candidates divided by icons per row, rounded up; for example, 10
			// materias at 4 per row gives 3 rows.
			reuseScroll.Setup(Mathf.CeilToInt((float)materias.Length / scroll.IconCount), 0);
			gridItems.Clear();
			// The grid component of each row is cached so label changes can reach every row.
			foreach (RectTransform item in reuseScroll.ListItems) {
				var grid = item.GetComponent<MateriaGridItem>();
				grid.SetListType(listType);
				gridItems.Add(grid);
			}
			SetGridLabel(GridViewLabel);
			UpdateGrowth();
		}

		public void Refresh()
		{
			reuseScroll.Refresh();
			UpdateGrowth();
		}

		public void UpdateGrowth()
		{
			var masterId = MateriaManager.State.UserMaterialId;
			Model.UserMaterial uMaterial = MateriaManager.Data.GetUserMaterial(masterId);
			beforeKarat.text = uMaterial.purity.ToString("F2");
			beforeEffect.sprite = Nordatro.UI.IconAtlas.ParameterRank(uMaterial.value_rank);
			beforeEffect.SetNativeSize();

			// Projected purity is the master's purity plus each selected materia's; ids that
			// resolve to null are skipped.
			double purity = uMaterial.purity;

			List<int> selects = MateriaManager.Data.SelectUserMateriaIds;
			foreach (var selectId in selects) {
				var uSelected = MateriaManager.Data.GetUserMaterial(selectId);
				if (uSelected != null) {
					purity += uSelected.purity;
				}
			}

			// The result is capped at 100 and flagged; for example, 60 plus 55 gives 115, which
			// shows as 100.00 with HighestKarat true.
			HighestKarat = (100f <= purity);
			if (HighestKarat) {
				purity = 100;
			}
			afterKarat.text = purity.ToString("F2");
			// The rank icon is looked up from the capped purity, so it never reflects values above
			// 100.
			string rank = MateriaManager.Data.GetKaratRank(purity);
			afterEffect.sprite = Nordatro.UI.IconAtlas.ParameterRank(rank);
			afterEffect.SetNativeSize();
		}

		private void SetGridLabel(GridViewLabel label)
		{
			string imageName = label.ImageName();
			// Picks the sprite whose name matches the label's image name.
			viewLabel.sprite = labelSprites.FindData(sp => sp.name == imageName);
			viewLabel.SetNativeSize();
			for (int i = 0; i < gridItems.Count; i++) {
				gridItems[i].ShowLabel(GridViewLabel);
			}
		}

		public void ChangeView()
		{
			// Cycles to the next label value and applies it to the header and every grid row.
			GridViewLabel = GridViewLabel.Next();
			SetGridLabel(GridViewLabel);
		}

		public void SortMenu()
		{
			Nordatro.Sort.MateriaSort sort = MateriaManager.Data.GetMateriaSort(listType);
			MateriaManager.Front.MateriaSort.Show(sort, SortClose);
		}

		private void SortClose(Nordatro.Sort.MateriaSort sort)
		{
			// A null sort leaves the saved settings and the grid untouched.
			if (sort == null) {
				return;
			}
			MateriaManager.Data.SaveMateriaSort(listType, sort);
			// Setup rebuilds the grid so the new order takes effect.
			Setup(listType);
		}

		public void OnFusion() {
			// Only raises the FusionConfirm key on the state machine, which a ConditionEvent
			// waiting for that key can receive.
			MateriaManager.State.SendEvent(Task.EventKey.FusionConfirm);
		}
	}
}
