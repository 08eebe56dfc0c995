/*
 * Shows the UI for the loaded shop type. Item shops activate the item grid. The photo shop starts
 * loading weapon assets, which OnUpdate steps each frame. Nothing in this action calls EndAction,
 * so it runs until the state machine leaves it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LegacyNodeCanvas;

namespace ShopEngine.Task
{
	public class ActionShow : ShopActionTask
	{
		public ShopType type;

		private IEnumerator loadAsset;

		protected override string info { get { return "Show [" + type + "]"; } }

		protected override void OnExecute()
		{
			ShopManager.UI.SetActive(true);

            switch(type)
			{
			case ShopType.Secret: ShowSecret(); break;
			case ShopType.Photo: ShowPhoto(); break;
			case ShopType.Item: ShowItem(); break;
			case ShopType.Medal: ShowMedal(); break;
			}

        }

		protected override void OnUpdate()
		{
			if(loadAsset != null)
			{
				if(!loadAsset.MoveNext())
				{
					loadAsset = null;
				}
			}
		}

		protected override void OnStop()
		{
			loadAsset = null;
		}

		private void ShowSecret()
		{
			ActiveItemList();

			// ShopData.Clear sets IsCutinRily to true and this code clears it, so the cut-in plays
			// once per visit that passes through the wait state.
			if(ShopManager.Data.IsCutinRily)
			{
				ShopManager.UI.CutinRily.SetActive(true);
				ShopManager.Data.IsCutinRily = false;
			}
		}

		private void ShowPhoto()
		{
			// OnStop drops this enumerator, so an asset load still running when the state changes
			// is abandoned.
			loadAsset = ShopManager.Asset.LoadWeaponAsset();
			ActivePhotoList();
		}

		private void ShowItem()
		{
			ActiveItemList();
		}

		private void ShowMedal()
		{
			ActiveItemList();
		}
	}
}
