/*
 * Shows the outcome of a fusion by comparing the materia before and after. The after record
 * supplies the name, level, weight and rarity. Purity and value rank are shown side by side for
 * both records. The close callback fires once, and the panel hides after its Hide animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Materia.UI
{
	public class FusionResult: MonoBehaviour
	{
		[SerializeField] private Animator animator;
		[SerializeField] private Image materiaIcon;
		[SerializeField] private Image rarityIcon;
		[SerializeField] private Text materiaName;
		[SerializeField] private Text materiaLevel;
		[SerializeField] private Text materiaWeight;
		[SerializeField] private Text beforeKarat;
		[SerializeField] private Text afterKarat;
		[SerializeField] private Image beforeEffect;
		[SerializeField] private Image afterEffect;

		private AnimatorStateInfo info;
		private Action onClose;

		private void Update() {
			info = animator.GetCurrentAnimatorStateInfo(0);
			if (info.IsName("Hide") && 1f <= info.normalizedTime) {
				SetActive(false);
			}
		}

		public void SetActive(bool value) {
			gameObject.SetActive(value);
		}

		public void Show(Model.UserMaterial before, Model.UserMaterial after, Action close)
		{
			SetActive(true);
			onClose = close;
			var material = after.Material();
			// The image is a fixed creation sprite from the asset manager, not the icon for this
			// particular materia.
			materiaIcon.sprite = MateriaManager.Asset.CreationMateria;
			materiaIcon.SetNativeSize();
			rarityIcon.sprite = Nordatro.UI.IconAtlas.MateriaRarity(material.rarity);
			rarityIcon.SetNativeSize();
			materiaName.text = material.name;
			// Shown as current over maximum; for example, level 3 with max_level 10 displays 3/10.
			materiaLevel.text = after.level + "/" + material.max_level;
			materiaWeight.text = after.weight.ToString("F1");
			// Weight uses one decimal and purity two; for example, a purity of 45.678 displays as
			// 45.68.
			beforeKarat.text = before.purity.ToString("F2");
			afterKarat.text = after.purity.ToString("F2");
			beforeEffect.sprite = Nordatro.UI.IconAtlas.ParameterRank(before.value_rank);
			beforeEffect.SetNativeSize();
			afterEffect.sprite = Nordatro.UI.IconAtlas.ParameterRank(after.value_rank);
			afterEffect.SetNativeSize();
		}

		public void Close()
		{
			if (!animator.GetBool("IsClose")) {
				animator.SetBool("IsClose", true);
				if (onClose != null) {
					onClose();
				}
			}
		}
	}
}
