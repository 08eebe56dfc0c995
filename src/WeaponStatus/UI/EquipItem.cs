/*
 * Shows one weapon slot either as a filled materia entry or as an empty selector. Taps and long
 * presses from whichever part is visible go on to the inspector-set events. Setup must run before
 * the part delegates can fire. If the icon is not loaded yet, Update retries until SetIcon
 * succeeds.
 */
using UnityEngine;
using UnityEngine.Events;

namespace WeaponStatus.UI {
	public class EquipItem : MonoBehaviour,IEquipItem {
		[SerializeField]
		private Materia.UI.MateriaListParts listParts;
		[SerializeField]
		private Materia.UI.MateriaEquipParts selectParts;
		[SerializeField]
		private UnityEvent onClick;
		[SerializeField]
		private UnityEvent onLong;

		public int number { get; private set;}
		public int id { get; private set; }

		/// <summary>
		/// Material id whose icon is still waiting to be set. A value of 0 means nothing is
		/// pending, so Update stops polling once SetIcon returns true.
		/// </summary>
		private int iconId = 0;

		private void Update()
		{
			if (0 < iconId)
			{
				if (listParts.SetIcon(StatusManager.Asset.GetMateriaIcon(iconId)))
				{
					iconId = 0;
				}			
			}
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive (value);
		}

		public void Setup(int number,Model.UserMaterial uMaterial)
		{
			this.number = number;
			this.id = 0;
			this.iconId = 0;
			if (uMaterial != null)
			{
				selectParts.SetActive (false);
				listParts.SetActive (true);
				listParts.Setup (uMaterial,true,false,false);
				id = uMaterial.id;
				iconId = uMaterial.material_id;
				StatusManager.Asset.LoadMateriaIconEnqueue (iconId);
				if (listParts.SetIcon(StatusManager.Asset.GetMateriaIcon (iconId)))
				{
					iconId = 0;
				}
			} else
			{
				selectParts.SetActive (true);
				listParts.SetActive (false);
			}
			// Handlers go on both parts on every call, whichever one is shown.
			listParts.onClick = ClickAction;
			listParts.onLongPress = LongAction;
			selectParts.onClick = ClickAction;
			selectParts.onLongPress = LongAction;
		}

		public void EnableClick(bool value)
		{
			selectParts.EnableClick (value);
			listParts.EnableClick (value);
			// The shadow is the opposite of clickability, so a slot that can't be tapped gets its
			// shadow turned on.
			listParts.EnableShadow (!value);
		}

		private void ClickAction(int id)
		{
			ClickAction ();
		}

		private void ClickAction()
		{
			onClick.Invoke ();
		}

		private void LongAction(int id)
		{
			LongAction ();
		}

		private void LongAction()
		{
			onLong.Invoke ();
		}
	}
}
