/*
 * Popup that shows the outcome of a receive request. PresentScene.allReceived picks the mode: in
 * bulk mode it shows only the received count. In single mode it shows the gift's name, message and
 * quantity with an item icon, or loads a weapon-part or partner texture chosen by the result's
 * type. In both modes it copies the currency balances from the result into the user manager and
 * hides the loading overlay that the receive action showed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Model;


namespace PresentEngine
{
	public class ReceiveResultWindow : MonoBehaviour {

		[SerializeField] private GameObject receiveResult;
		[SerializeField] private GameObject bulkReceiveResult;
		[SerializeField] private UILabel countLabel;
		[SerializeField] private UILabel messageLabel;
		[SerializeField] private UI2DSprite itemSprite;
		[SerializeField] private UITexture itemTexture;
		[SerializeField] private UILabel nameLabel;
		[SerializeField] private UILabel quantityLabel;

		public void Show(ReceiveGiftResult result)
		{
			PresentScene presentScene = Nordatro.SingletonMonoBehaviour<PresentScene>.Instance;
			if (presentScene.allReceived) {
				bulkReceiveResult.SetActive(true);
				receiveResult.SetActive(false);
				countLabel.text = result.received_count.ToString();
			} else {
				bulkReceiveResult.SetActive(false);
				receiveResult.SetActive(true);
				// Name and message come from the gift that ReceiveAction recorded, while quantity
				// and texture id come from the server result.
				Model.UserGift userGift = presentScene.receivedUserGift;
				if (userGift.item_id != 0) {
					itemSprite.sprite2D = AssetLoad.ItemIcon.GetIcon(userGift.item_id);
					itemSprite.enabled = true;
					itemSprite.gameObject.SetActive(true);
					itemTexture.gameObject.SetActive(false);
					quantityLabel.text = result.quantity.ToString();
					gameObject.SetActive(true);
				} else { 
					itemSprite.enabled = false;
					// Activated before StartCoroutine, because a coroutine cannot start on an
					// inactive object.
					gameObject.SetActive(true);
					switch(result.type)
					{
					case "Weapon":
						// 部位
						StartCoroutine(LoadWeaponTexture(result.texture_id));
						break;
					case "Job":
						// パートナー
						StartCoroutine(LoadJobTexture(result.texture_id));
						break;
					}
					quantityLabel.text = result.quantity.ToString();
				}
				nameLabel.text = userGift.name;
				messageLabel.text = userGift.message;
			}
			// The balances are overwritten with the server's totals, not added to.
			Menu.UserManager.emerald = result.emerald_amount;
			Menu.UserManager.medal = result.medal_amount;
			Menu.UserManager.ruby = result.ruby_amount;
			Menu.UserManager.diamond = result.diamond_amount;
			Menu.UserManager.platinum = result.platinum_amount;
			gameObject.SetActive(true);
			Nordatro.SceneFront.TryShowLoading(false, true);
		}

		/// <summary>
		/// Waits frame by frame for the weapon-part bundle, then shows its "stand_s" texture in
		/// place of the sprite.
		/// </summary>
		IEnumerator LoadWeaponTexture(int textureId) {
			AssetLoad.WeaponParts asset = new AssetLoad.WeaponParts(textureId);
			IEnumerator load = asset.LoadBundle();
			while(load.MoveNext()) {
				yield return null;
			}
			itemSprite.gameObject.SetActive(false);
			itemTexture.gameObject.SetActive(true);
			itemTexture.mainTexture = asset.LoadTexture("stand_s");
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
			itemTexture.gameObject.SetActive(true);
			itemTexture.mainTexture = asset.LoadTexture("thumbnail");
			messageLabel.gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
