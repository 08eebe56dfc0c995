/*
 * Shows the area background image and an overlay image, whose visibility an animator bool
 * controls.
 */
using UnityEngine;
using UnityEngine.UI;

namespace AreaBattle.UI
{
	public class AreaImage : MonoBehaviour
	{
		[SerializeField]
		private RawImage image;
		[SerializeField]
		private RawImage overImage;
		[SerializeField]
		private Animator overAnim;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void SetImage(Texture2D texture)
		{
			this.image.enabled = true;
			this.image.texture = texture;
			this.image.SetNativeSize();
		}

		public void SetOverImage(Texture2D texture)
		{
			// A null texture only sets the animator to hide the overlay; the previous texture
			// stays assigned.
			if (texture != null)
			{
				this.overImage.texture = texture;
				this.overAnim.SetBool("IsShow", true);
				this.overImage.SetNativeSize();
			}
			else this.overAnim.SetBool("IsShow", false);
		}
	}
}
