/*
 * Shows a partner texture and a weapon texture in two raw images, hiding each image whose texture
 * is null. Clear passes any shown texture to AssetLoad.Unloader.Texture, then empties and hides
 * that image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Nordatro.UI
{
	public class PartnerFace : MonoBehaviour
	{
		[SerializeField]RawImage	partnerImage;
		[SerializeField]RawImage	weaponImage;

		public void SetTexture(Texture2D partner, Texture2D weapon)
		{
			if(partner != null)
			{
				partnerImage.enabled = true;
				partnerImage.texture = partner;
				// Sizes the image to the texture's pixel size; the weapon branch does the same.
				partnerImage.SetNativeSize();
			}
			else
			{
				partnerImage.enabled = false;
			}
			
			if(weapon != null)
			{
				weaponImage.enabled = true;
				weaponImage.texture = weapon;
				weaponImage.SetNativeSize();
			}
			else
			{
				weaponImage.enabled = false;
			}
		}
		
		public void Clear()
		{
			if(partnerImage.texture != null)
			{
				AssetLoad.Unloader.Texture(partnerImage.texture);
				partnerImage.texture = null;
				partnerImage.enabled = false;
			}
			if(weaponImage.texture != null)
			{
				AssetLoad.Unloader.Texture(weaponImage.texture);
				weaponImage.texture = null;
				weaponImage.enabled = false;
			}
		}
	}
}
