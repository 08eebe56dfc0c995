/*
 * Holds a button image and a public id; setting a sprite also resizes the image to that sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CollectionEngine.UI
{
	public class SelectButton : MonoBehaviour
	{
		[SerializeField]
		private Image buttonImage;
		public int id;

		public void SetSprite(Sprite sprite)
		{
			buttonImage.sprite = sprite;
			buttonImage.SetNativeSize();
		}
	}
}
