/*
 * Runs a purchase as a coroutine stepped once per frame. Item trades buy ShopData.TradeItem; photo
 * trades buy a picture for ShopData.TradeWeapon. Each flow waits on popup and server callbacks
 * through local flags. If the user declines, it sends Cancel to the state machine. Otherwise it
 * applies the result to UserManager, shows a success or error popup, and ends the action once that
 * popup closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LegacyNodeCanvas;
using Nordatro;
using Model;
using Menu;
using ShopEngine.UI;

namespace ShopEngine.Task
{
	public class ActionTrade : ShopActionTask
	{
		public TradeType type;

		private string titleName;
		private IEnumerator enumerator;

		protected override string info { get { return "Trade [" + type.ToString() + "]"; } }

		protected override void OnExecute()
		{
			// The title is captured once so every popup in this trade shows the same one.
			titleName = ShopManager.Instance.PathName;

            switch (type)
			{
			case TradeType.ItemData:
				enumerator = ItemTrade();
				break;
			case TradeType.PhotoData:
				enumerator = PhotoTrade();
				break;
			}

			// Steps the coroutine right away, so the first request or popup starts this frame
			// rather than the next.
			OnUpdate();
        }

		protected override void OnUpdate()
		{
			if(enumerator != null)
			{
				if(!enumerator.MoveNext())
				{
					enumerator = null;
				}
			}
		}

		private IEnumerator ItemTrade()
		{
			ShopItem shopItem = ShopManager.Data.TradeItem;

			// This stays -1 unless the confirm call returns an id. A positive id later selects the
			// execute call instead of a plain buy.
			int transactionId = -1;
			bool isWait = true;
			bool isSubmit = false;

			//ダイアモンドの場合は手数料を問う
			if(shopItem.TradeDiamond)
			{
                // A diamond trade first gets a transaction id from the server, which the purchase
                // below reuses.
                isWait = true;
				SceneFront.TryShowLoading(true, true);
				ApiCall.ConfirmBuyShopItemSet(shopItem.ItemId, 1,
					(ApiCall.ConfirmBuyShopItemSetResponse call) =>
					{
						transactionId = call.transaction_id;
						isWait = false;
					}
				);

				while(isWait) yield return null;

				SceneFront.TryShowLoading(false, true);
			}

			isWait = true;
            ShopManager.UI.PopupConfirm.ShowTrade(titleName, shopItem);
            // Any close raises the loading overlay; the cancel branch below then hides it again.
            ShopManager.UI.PopupConfirm.onClose = (bool submit) =>
			{
				isWait = false;
				isSubmit = submit;
                SceneFront.TryShowLoading(true, true);
			};

			while(isWait) yield return null;

			if(!isSubmit)
			{
                SceneFront.TryShowLoading(false, true);
				ShopManager.State.SendEvent(SendKey.Cancel);
				yield break;
			}

			BuyResult result = null;

			// A confirmed transaction is executed by its id. Otherwise a single buy of quantity
			// one is made.
			if(0 < transactionId)
			{
				ApiCall.ExecuteBuyShopItemSet(shopItem.ItemId, transactionId,
					(BuyResult call) => { result = call;  }
				);
			}
			else
			{
				ApiCall.BuyShopItemSet(shopItem.ItemId, 1,
					(BuyResult call) => result = call
				);
			}

			while(result == null) yield return null;

			SceneFront.TryShowLoading(false, true);
			isWait = true;

			// ResultUpdate copies all four balances only when error_reason is empty. Either way,
			// the player must close the popup before EndAction runs.
			if(ResultUpdate(result))
			{
                ShopManager.UI.PopupSuccess.ShowTrade(titleName, shopItem);
                PlayTradeVoice();
            }
            else
			{
                ShopManager.UI.PopupSuccess.ShowError(titleName, result.error_message);
            }
            ShopManager.UI.PopupSuccess.onClose = () => { isWait = false; };

            while (isWait) yield return null;

            EndAction();
        }

		private IEnumerator PhotoTrade()
		{
			Weapon weapon = ShopManager.Data.TradeWeapon;
			// The lookup is keyed by the weapon's base_id, and the purchase below uses the found
			// record's id.
			UserWeapon userWeapon = ShopManager.Data.GetUserWeapon(weapon);

			bool isWait = true;
			bool isSubmit = false;

			//ルビーが足りてませんよ
			if(UserManager.ruby < weapon.picture_price)
			{
				// A short balance shows a warning whose close leaves isSubmit false, so the flow
				// ends in the Cancel branch below.
				ShopManager.UI.PopupSuccess.ShowPhotoWarning(titleName, weapon.name, weapon.picture_price);
				ShopManager.UI.PopupSuccess.onClose = () => { isWait = false; isSubmit = false; };
			}
			else
			{
				// 2000 is the same trade item id that IsSale compares with the ruby balance.
				ShopManager.UI.PopupConfirm.ShowPhoto(titleName, weapon.name, 2000, "ルビー", weapon.picture_price);
                ShopManager.UI.PopupConfirm.onClose = (bool submit) =>
				{
					isWait = false;
					isSubmit = submit;

                    // The overlay is raised only when confirming, so a cancel leaves nothing to
                    // hide.
                    SceneFront.TryShowLoading(submit, true);
				};
			}

			while(isWait) yield return null;

			if(!isSubmit)
			{
                ShopManager.State.SendEvent(SendKey.Cancel);
                yield break;
			}

			BuyPictureResult result = null;
			ApiCall.BuyUserWeaponPicture(userWeapon.id, weapon.evolve_count, 
				(BuyPictureResult call) => { result = call; }
			);

			while(result == null) yield return null;

			SceneFront.TryShowLoading(false, true);
			isWait = true;

			if(ResultUpdate(result))
			{
				ShopManager.UI.PopupSuccess.ShowPhoto(titleName, weapon.name);
				PlayTradeVoice();
			}
			else
			{
                ShopManager.UI.PopupSuccess.ShowError(titleName, result.error_message);
			}
            
			ShopManager.UI.PopupSuccess.onClose = () => { isWait = false; };

			while(isWait) yield return null;

            EndAction();
        }

		private void PlayTradeVoice()
		{
			// The trade voice plays only for the secret shop.
			if(ShopManager.ShopType == Task.ShopType.Secret)
			{
				SoundController.PlayVoice(2001, 41);
			}
		}
	}
}
