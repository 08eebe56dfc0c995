/*
 * Fills one row of the present list from a UserGift: its name, message, local creation time,
 * quantity and an image. A gift with a nonzero item_id shows an item sprite straight away. Any
 * other gift starts a coroutine that loads a weapon-part or partner texture bundle, chosen by the
 * gift's type string. PresentScene reads UserGift back from each row to count and filter important
 * gifts, and ReceiveAction reads it to know which gift to claim.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Model;

namespace PresentEngine
{
	public class Present : MonoBehaviour {

		[SerializeField] private UILabel nameLabel;
		[SerializeField] private UILabel messageLabel;
		[SerializeField] private UILabel dateLabel;
		[SerializeField] private UI2DSprite itemSprite;
		[SerializeField] private UITexture itemTexture;
		[SerializeField] private UILabel quantityLabel;

		/// <summary>
		/// Lets other components read the gift this row shows; Setup assigns it.
		/// </summary>
		public UserGift UserGift
		{
			get;
			set;
		}

		public void Setup(UserGift userGift)
		{
			UserGift = userGift;
			nameLabel.text = userGift.name;
			messageLabel.text = userGift.message;

			// created_time is in seconds since the Unix epoch, so 3600 means one hour after it;
			// the result is converted to the device's time zone before it is formatted as
			// month/day hour:minute.
			DateTime date = DateTimeExtensions.unixEpoch.AddSeconds(userGift.created_time).ToLocalTime();
			dateLabel.text = date.ToString("MM/dd HH:mm");
			quantityLabel.text = userGift.quantity.ToString();

			if (userGift.item_id != 0) {
				itemTexture.enabled = false;
				itemSprite.sprite2D = AssetLoad.ItemIcon.GetIcon(userGift.item_id);
				itemSprite.MakePixelPerfect();
				// Width is fixed at 70 and height follows the sprite's aspect ratio, so icons of
				// any native size fill the same column width.
				itemSprite.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
				itemSprite.width = 70;
				itemSprite.enabled = true;
				gameObject.SetActive(true);
			} else {
				itemSprite.enabled = false;
				// The object must be active before StartCoroutine, because Unity cannot start a
				// coroutine on an inactive GameObject.
				gameObject.SetActive(true);
				// Types other than Weapon and Job load no texture, and the sprite stays disabled.
				switch(userGift.type)
				{
				case "Weapon":
					// 部位
					StartCoroutine(LoadWeaponTexture(userGift.texture_id));
					break;
				case "Job":
					// パートナー
					StartCoroutine(LoadJobTexture(userGift.texture_id));
					break;
				}
			}
		}

		/// <summary>
		/// Steps the bundle loader's enumerator once per frame until it finishes, then hides the
		/// sprite and shows the bundle's "stand_s" texture at width 70.
		/// </summary>
		IEnumerator LoadWeaponTexture(int textureId) {
			AssetLoad.WeaponParts asset = new AssetLoad.WeaponParts(textureId);
			IEnumerator load = asset.LoadBundle();
			while(load.MoveNext()) {
				yield return null;
			}
			itemSprite.gameObject.SetActive(false);
			itemTexture.mainTexture = asset.LoadTexture("stand_s");
			itemTexture.MakePixelPerfect();
			itemTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			itemTexture.width = 70;
			itemTexture.gameObject.SetActive(true);
			messageLabel.gameObject.SetActive(true);
		}

		/// <summary>
		/// Works like LoadWeaponTexture, but uses a partner bundle and its "thumbnail" texture.
		/// </summary>
		IEnumerator LoadJobTexture(int textureId) {
			AssetLoad.PartnerParts asset = new AssetLoad.PartnerParts(textureId);
			IEnumerator load = asset.LoadBundle();
			while(load.MoveNext()) {
				yield return null;
			}
			itemSprite.gameObject.SetActive(false);
			itemTexture.mainTexture = asset.LoadTexture("thumbnail");
			itemTexture.MakePixelPerfect();
			itemTexture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			itemTexture.width = 70;
			itemTexture.gameObject.SetActive(true);
			messageLabel.gameObject.SetActive(true);
		}
	}
}
