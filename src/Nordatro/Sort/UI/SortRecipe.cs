/*
 * Recipe order button whose order field the recipe menu matches against the sort's order.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.Sort.UI
{
	public class SortRecipe : MonoBehaviour
	{
		[SerializeField] private Image buttonImage = default;
		[SerializeField] private Image labelImage = default;

		[Space(10)]
		[SerializeField] private Sprite onButton = default;
		[SerializeField] private Sprite offButton = default;

		[Space(10)]
		[SerializeField] private Sprite onLabel = default;
		[SerializeField] private Sprite offLabel = default;

		[Space(10)]
		public RecipeSort.Order order;

		/// <summary>
		/// Both images switch together and each is resized to its new sprite.
		/// </summary>
		public void SetPress(bool value)
		{
			buttonImage.sprite = value ? onButton : offButton;
			buttonImage.SetNativeSize();
			labelImage.sprite = value ? onLabel : offLabel;
			labelImage.SetNativeSize();
		}
	}
}
