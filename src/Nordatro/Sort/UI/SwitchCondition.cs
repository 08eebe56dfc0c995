/*
 * Shows one sprite per materia condition.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.Sort.UI
{
	public class SwitchCondition : MonoBehaviour
	{
		[SerializeField] private Image buttonImage = default;
		[SerializeField] private Sprite[] sprites = default;

		public void SetCondition(MateriaCondition condition)
		{
			// The condition's integer value indexes sprites, so the array needs one sprite per
			// value in enum order, or the index throws.
			buttonImage.sprite = sprites[(int)condition];
			buttonImage.SetNativeSize();
		}
	}
}
