/*
 * Drives one equipment slot widget. It shows either a filled materia entry or an empty select or
 * equip placeholder, chosen by the data passed to Setup. Taps and long presses from any of its
 * parts are forwarded to this item's own UnityEvents. Setup wires those part callbacks, so clicks
 * do nothing until it has run. A materia icon that is not yet loaded is retried each frame in
 * Update.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Materia.UI
{
	public class EquipItem: MonoBehaviour, IEquipItem
	{
		public enum Type
		{
			Select,
			Equip
		}

		[SerializeField] private MateriaListParts listParts;
		[SerializeField] private MateriaEquipParts selectParts;
		[SerializeField] private MateriaEquipParts equipParts;
		[SerializeField] private UnityEvent onClick;
		[SerializeField] private UnityEvent onLong;

		public EquipItem.Type type { get; private set; }

		public int number { get; private set; }

		public int id { get; private set; }

		private int iconId;

		/// <summary>
		/// iconId stays nonzero while the sprite is pending; once SetIcon returns true, the icon
		/// has been accepted and polling stops.
		/// </summary>
		private void Update()
		{
			if (0 < iconId) {
				if (listParts.SetIcon(MateriaManager.Asset.GetMateriaIcon(iconId), false)) {
					iconId = 0;
				}
			}
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Setup(int number, Model.UserMaterial uMaterial, Type type)
		{
			this.type = type;
			this.number = number;
			// Reset these so an empty slot reports id 0 and Update stops polling an icon left from
			// an earlier Setup.
			id = 0;
			iconId = 0;
			if (uMaterial != null) {
				selectParts.SetActive(false);
				equipParts.SetActive(false);
				listParts.SetActive(true);
				listParts.Setup(uMaterial, true, false, false);
				id = uMaterial.id;
				iconId = uMaterial.material_id;
				// The load is queued first; the immediate fetch succeeds only if the sprite is
				// already cached, otherwise Update keeps retrying.
				MateriaManager.Asset.LoadMateriaIconEnqueue(iconId);
				if (listParts.SetIcon(MateriaManager.Asset.GetMateriaIcon(iconId), false)) {
					iconId = 0;
				}
			}
			else {
				if (type == Type.Select) {
					selectParts.SetActive(true);
					equipParts.SetActive(false);
					listParts.SetActive(false);
				}
				else {
					selectParts.SetActive(false);
					equipParts.SetActive(true);
					listParts.SetActive(false);
				}
			}
			listParts.onClick = ClickAction;
			listParts.onLongPress = LongAction;
			selectParts.onClick = ClickAction;
			selectParts.onLongPress = LongAction;
			equipParts.onClick = ClickAction;
			equipParts.onLongPress = LongAction;
		}

		public void EnableClick(bool value)
		{
			selectParts.EnableClick(value);
			equipParts.EnableClick(value);
			listParts.EnableClick(value);
			// Shadow is the inverse of clickability, so a slot that cannot be clicked shows its
			// shadow.
			listParts.EnableShadow(!value);
		}

		/// <summary>
		/// The id passed by the part is ignored; every click is reported through the single onClick
		/// event.
		/// </summary>
		private void ClickAction(int id) {
			ClickAction();
		}

		private void ClickAction() {
			onClick.Invoke();
		}

		private void LongAction(int id) {
			LongAction();
		}

		private void LongAction() {
			onLong.Invoke();
		}
	}
}
