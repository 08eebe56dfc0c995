/*
 * Small materia tile showing an icon, a rarity badge and a level. The icon stays hidden until its
 * sprite is available, and Update keeps polling the asset cache while it is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Materia.UI
{
	public class GrindMateriaIcon: MonoBehaviour
	{
		[SerializeField] private Image icon;
		[SerializeField] private Image rarity;
		[SerializeField] private Text level;

		private int iconId;

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Setup(Model.UserMaterial uMateria)
		{
			iconId = uMateria.material_id;
			MateriaManager.Asset.LoadMateriaIconEnqueue(iconId);
			// The icon starts hidden so Update retries if the cached sprite is not ready yet.
			icon.enabled = false;
			icon.sprite = MateriaManager.Asset.GetMateriaIcon(iconId);
			if (icon.sprite != null) {
				icon.enabled = true;
				icon.SetNativeSize();
			}
			rarity.sprite = Nordatro.UI.IconAtlas.MateriaRarity(uMateria.Material().rarity);
			rarity.SetNativeSize();
			level.text = uMateria.level.ToString();
		}

		private void Update()
		{
			// An iconId of 0 means Setup has not run, so there is nothing to fetch.
			if (!icon.enabled && iconId != 0) {
				icon.sprite = MateriaManager.Asset.GetMateriaIcon(iconId);
				if (icon.sprite != null) {
					icon.enabled = true;
					icon.SetNativeSize();
				}
			}
		}
	}
}
