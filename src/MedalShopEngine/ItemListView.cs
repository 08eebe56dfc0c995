/*
 * Shows the medal shop's item grid, cloning one scrollable row per entry of the scene's item list
 * the first time that list exists. Later Show calls keep the rows and only re-run each row's price
 * check. CleanUp destroys the rows and clears the flag, so the next Show rebuilds them.
 */
using UnityEngine;

namespace MedalShopEngine
{
	public class ItemListView : MonoBehaviour, IView
	{
		[SerializeField]
		private UIGrid uiGrid;
		[SerializeField]
		private UIScrollView uiScrollView;

		[SerializeField]
		private Prefab itemPrefab;

		bool finished = false;

		public void Show ()
		{
			MedalShopScene scene = MedalShopScene.Instance;
			scene.SetTitle("アイテムと交換");
			scene.ShowBackButton(true);

			gameObject.SetActive(true);

			// While the scene's item list is still null the flag stays false, so a later Show
			// retries the build.
			if (!finished) {
                if (scene.ItemShopItems != null){
					finished = true;
					ShowList(scene.ItemShopItems);
                }
			}

			CheckAllItemPrice();
		}

		public void Hide ()
		{
			gameObject.SetActive(false);
		}

		public void Back()
		{
			MedalShopScene scene = MedalShopScene.Instance;
			scene.SwitchView("Top");
		}

		void ShowList(Model.MedalShopItem[] shopItems)
		{
			foreach (Model.MedalShopItem shopItem in shopItems) {
				GameObject go = itemPrefab.CloneAsChildren(uiGrid.transform, CloneMode.FollowParent);
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;
				go.GetComponent<UIDragScrollView>().scrollView = uiScrollView;
				go.SetActive(true);
				ExchangeItem exchangeItem = go.GetComponent<ExchangeItem>();
				exchangeItem.Setup(shopItem);
			}

			// Lays out the new rows first, then moves the scroll view back to its start.
			uiGrid.Reposition();
			uiScrollView.ResetPosition();
		}

		void CheckAllItemPrice()
		{
			foreach (Transform child in uiGrid.GetChildList()) {
				ExchangeItem exchangeItem = child.gameObject.GetComponent<ExchangeItem>();

				exchangeItem.CheckItemPrice();
			}
		}

		public void CleanUp()
		{
			foreach (Transform child in uiGrid.GetChildList()) {
				uiGrid.RemoveChild(child);
				GameObject.Destroy(child.gameObject);
			}

			finished = false;
		}
	}
}
