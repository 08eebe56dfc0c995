/*
 * Rank button that swaps between on and off sprites and resizes to the chosen sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.Sort.UI
{
	public class SelectRank : MonoBehaviour
	{
		[SerializeField] private Image buttonImage = default;

		[Space(10)]
		[SerializeField] private Sprite onButton = default;
		[SerializeField] private Sprite offButton = default;

		[Space(10)]
		public Rank rank;

		public void SetPress(bool value)
		{
			buttonImage.sprite = value ? onButton : offButton;
			buttonImage.SetNativeSize();
		}
	}
}
