/*
 * Fills one row of the materia grid from the shared sorted id list, one materia per cell, for a
 * reusable scroll. Materia on a hunting weapon get a locked handler and a shadow; the rest select
 * on tap. Icons that are not loaded yet are retried each frame until every cell reports its sprite
 * set. A tap or long press writes its id into the shared state only when no id is already stored
 * there.
 */
using UnityEngine;
using Nordatro;
using Materia;
using Materia.UI;
using Model;

namespace WeaponStatus.UI {
	public class MateriaGridItem : MonoBehaviour,IReuseItem {
		[SerializeField]
		private UIScrollView scrollView;
		[SerializeField]
		private MateriaGridParts[] icons;

		/// <summary>
		/// Material id per cell whose icon Update retries. A 0 marks a hidden cell, which is
		/// skipped.
		/// </summary>
		private int[] iconIds;

		private bool finished;

		public int IconCount
		{ get { return icons.Length ; } }

		public void UpdateItem(int count)
		{
			// Example: 4 cells per row, 10 ids, row 2. Start is 8 and end 11 is clipped to 9, so
			// cells 0–1 are filled and cells 2–3 are hidden.
			int start = (count)*(icons.Length);
			int end = (count+1)*(icons.Length)-1;
			var ids = StatusManager.Data.SortMateriaIds;
			end = Mathf.Min (end,ids.Length-1);

			if (iconIds == null)
			{
				iconIds = new int[icons.Length];
			}
			// finished starts true and is ANDed with each SetIcon result, so one missing sprite
			// keeps Update polling.
			finished = true;
			for (int i = 0; i < icons.Length; i++)
			{
				if (start+i <= end)
				{
					
					var id = ids[start+i];
					var uMaterial = StatusManager.Data.GetUserMaterial (id);
					var material = uMaterial.Material ();
					var uWeapon = StatusManager.Data.GetEquipUserWeapon (uMaterial.id);
					var paramLabel = StatusManager.Asset.GetEffectLabel(material.parameter);
					icons [i].SetActive (true);
					icons [i].Setup(uMaterial,paramLabel);
					icons [i].SetScrollView(scrollView);
					icons [i].EnableEquip (uWeapon != null);
					icons [i].EnableClick(true);
					icons [i].Select (false);
					icons[i].onLongPress = LongAction;
					iconIds [i] = uMaterial.material_id;
					// A materia counts as locked only when it is equipped on a weapon that is
					// hunting.
					bool hunting = uWeapon != null && uWeapon.hunting;
					if (hunting)
					{
						icons[i].onClick = LockedAction;
					}else
					{
						icons[i].onClick = ClickAction;
					}
					icons[i].EnableShadow(hunting);
					StatusManager.Asset.LoadMateriaIconEnqueue(uMaterial.material_id);
					finished &= icons[i].SetIcon(StatusManager.Asset.GetMateriaIcon (uMaterial.material_id));
				}else
				{
					icons [i].SetActive (false);
					iconIds [i] = 0;
				}
			}
		}

		private void Update()
		{
			if (!finished && iconIds != null)
			{
				finished = true;
				for (int i = 0; i < iconIds.Length; i++)
				{
					if (iconIds [i] == 0)
					{
						continue;
					}
					finished &= icons [i].SetIcon(StatusManager.Asset.GetMateriaIcon (iconIds [i]),true);
				}
			}
		}

		public void ShowLabel(GridViewLabel label)
		{
			for (int i = 0; i < icons.Length;i++)
			{
				icons [i].ShowLabel (label);
			}
		}

		private void ClickAction(int id)
		{
			var uMaterial = StatusManager.Data.GetUserMaterial (id);
			if (uMaterial != null) {
				// While UserMaterialId is nonzero, further taps play no sound and change nothing.
				if (StatusManager.State.UserMaterialId == 0) {
					SoundController.PlaySE (Nordatro.Sound.SE.TapNext);
					StatusManager.State.UserMaterialId = uMaterial.id;
				}
			}
		}

		private void LockedAction(int id)
		{
			SoundController.PlaySE (Nordatro.Sound.SE.KeyOpen);
		}

		private void LongAction(int id)
		{
			var uMaterial = StatusManager.Data.GetUserMaterial (id);
			if (uMaterial != null) {
				if (StatusManager.State.LockUserMaterialId == 0) {
					SoundController.PlaySE (Nordatro.Sound.SE.TapNext);
					StatusManager.State.LockUserMaterialId = uMaterial.id;
				}
			}
		}
	}
}
