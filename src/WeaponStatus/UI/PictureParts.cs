/*
 * One illustration of a weapon, of stand, damage or card type. Setup records which weapon and type
 * it holds and hides the image. Update then polls the asset each frame until the texture is
 * available, shows it and sets its pinch scale. The animator's "IsShow" follows whether the image
 * is shown, and the drag is toggled from outside.
 */
using UnityEngine;

using UnityEngine.UI;

namespace WeaponStatus.UI
{
	public class PictureParts : MonoBehaviour
	{
		public enum Type	{ Stand, Damage, Card }


		[SerializeField]
		Animator		animator		= null;

		[SerializeField]
		RawImage		weaponImage		= null;

		[SerializeField]
		PinchDragRect	pinchDrag		= null;

		[SerializeField]
		float			voiceScale		= 0.6f;

		public int		Order			{ get; private set; }
		public int		WeaponId		{ get; private set; }
		public Type		ImageType		{ get; private set; }

		public void Setup (int order, int weaponId, bool isShow, Type imageType)
		{
			this.pinchDrag.SetCamera(StatusManager.Camera);
			this.PinchDragEnable(false);

			// These values pick the texture that Update polls for.
			this.Order		= order;
			this.WeaponId	= weaponId;
			this.ImageType	= imageType;

			this.weaponImage.enabled = false;

			// When isShow is false, the picture is tinted black once it loads.
			this.weaponImage.color = isShow ? Color.white : Color.black;

			// for debug.
			this.gameObject.name = weaponId + "_" + imageType;
		}


		public void PinchDragEnable (bool value)
		{
			this.pinchDrag.enabled = value;
		}

		void Update ()
		{
			// Polling stops once the image is enabled; a null texture keeps it polling every
			// frame.
			if (! this.weaponImage.enabled) {
				switch (ImageType) {
				case Type.Stand	: weaponImage.texture = StatusManager.Asset.WeaponStandLL(WeaponId) ; break;
				case Type.Damage: weaponImage.texture = StatusManager.Asset.WeaponDamageLL(WeaponId) ; break;
				case Type.Card	: weaponImage.texture = StatusManager.Asset.WeaponCard(WeaponId) ; break;
				default			: weaponImage.texture = null ; break;
				}

				if (weaponImage.texture != null) {
					this.weaponImage.enabled = true;
					this.weaponImage.SetNativeSize();

					// Card images sit at scale 1, while stand and damage images sit at 0.6. Reset
					// uses the same values.
					float scale = ImageType == Type.Card ? 1.0f : 0.6f;
					pinchDrag.SetScale(scale);
				}
			}

			// The animator is set only when the two differ, not every frame.
			if (animator.GetBool("IsShow") != weaponImage.enabled) {
				animator.SetBool("IsShow", weaponImage.enabled);
			}
		}

		/// <summary>
		/// Brings the picture to the middle at voiceScale, the size it has beside the voice list.
		/// </summary>
		public void VoiceScale ()
		{
			pinchDrag.ResetScale(voiceScale, 0.4f);
		}

		public void Reset ()
		{
			float scale = ImageType == Type.Card ? 1.0f : 0.6f;
			// Returns over 0.4 to the same default scale that Update set after loading.
			pinchDrag.ResetScale(scale, 0.4f);
		}

	}
}
