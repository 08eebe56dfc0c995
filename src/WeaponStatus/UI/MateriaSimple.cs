/*
 * Shows a compact summary of one materia (icon, rarity and name), or an empty label when given
 * null. The icon image stays disabled until its sprite exists. If the sprite arrives after Setup,
 * Update fades it in from transparent over 0.3 seconds. One tween is reused: it is restarted
 * rather than recreated, and killed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro.UI;

namespace WeaponStatus.UI {
	public class MateriaSimple : MonoBehaviour {
		[SerializeField]
		private Image materialIcon;
		[SerializeField]
		private Image materialRarity;
		[SerializeField]
		private Text materiaName;
		[SerializeField]
		private GameObject emptyLabel;

		private int iconId;

		private Tweener tween = null;

		public void SetActive(bool value)
		{
			gameObject.SetActive (value);
		}

		public void Setup(Model.UserMaterial uMaterial)
		{
			if (uMaterial == null) {
				materialIcon.gameObject.SetActive (false);
				materialRarity.gameObject.SetActive (false);
				materiaName.gameObject.SetActive (false);
				emptyLabel.SetActive (true);
				return;
			}
			materialIcon.gameObject.SetActive (true);
			materialRarity.gameObject.SetActive (true);
			materiaName.gameObject.SetActive (true);
			emptyLabel.SetActive (false);
			var material = uMaterial.Material ();
			materiaName.text = material.name;
			materialRarity.sprite = IconAtlas.MateriaRarity (material.rarity);
			materialRarity.SetNativeSize();
			iconId = uMaterial.material_id;
			StatusManager.Asset.LoadMateriaIconEnqueue(iconId);
			// Disabling the image first marks the icon as pending for Update. A sprite that is
			// already loaded shows at once at full colour, without the fade.
			materialIcon.enabled = false;
			materialIcon.sprite = StatusManager.Asset.GetMateriaIcon (iconId);
			if (materialIcon.sprite != null)
			{
				materialIcon.enabled = true;
				materialIcon.color = Color.white;
				materialIcon.SetNativeSize();
			}
		}

		private void Update()
		{
			if (!materialIcon.enabled)
			{
				materialIcon.sprite = StatusManager.Asset.GetMateriaIcon (iconId);
				if (materialIcon.sprite != null)
				{
					materialIcon.enabled = true;
					materialIcon.SetNativeSize();
					materialIcon.color = new Color(1.0f,1.0f,1.0f,0.0f);
					if (tween == null)
					{
						// SetAutoKill(false) keeps the finished tween alive so later loads can
						// call Restart on it.
						tween = materialIcon.DOFade(1.0f,0.3f).SetAutoKill(false);
					}else
					{
						tween.Restart();
					}
				}
			}
		}

		private void OnDestroy()
		{
			if (tween != null)
			{
				tween.Kill();
				tween = null;
			}
		}
	}
}
