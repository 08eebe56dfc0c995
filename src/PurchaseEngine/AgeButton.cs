/*
 * Stores the chosen generation in the shop task and plays a tap sound. Under16 and Under20 send
 * the minor confirmation, Adult sends store load, and any other value sends no event.
 */
using UnityEngine;
using Model;

namespace PurchaseEngine
{
	/// <summary>
	/// 未成年かのボタンの処理クラス
	/// </summary>
	public class AgeButton : MonoBehaviour 
	{
		[SerializeField] private ApiCall.Generation generation;
		
		public void OnClick()
		{
			DiamondShopScene.Task.Generation = generation;
			
			switch (this.generation)
			{
				case ApiCall.Generation.Under16:
				case ApiCall.Generation.Under20:
					DiamondShopScene.Task.SendEvent(PurchaseSendKey.MinorConfirm);
					break;
				case ApiCall.Generation.Adult:
					DiamondShopScene.Task.SendEvent(PurchaseSendKey.StoreLoad);
					break;
			}
			
			//大人かなボタンおされた音
			Nordatro.AudioManager.PlaySE(Nordatro.Sound.SE.TapNext);
		}
	}
}
