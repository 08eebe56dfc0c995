/*
 * Lists the weapons offered for medals as ExchangeWeapon cells in a grid inside a scroll view. The
 * finished flag makes only the first Show after start or after CleanUp build cells from the
 * scene's WeaponShopItems, so cells are never duplicated. Every Show rechecks each cell's price
 * against the current medal count, and CleanUp destroys all cells and clears the flag so the next
 * Show rebuilds the list.
 */
using UnityEngine;
using Common;
using MedalShopEngine;

namespace MedalShopEngine
{
    public class WeaponListView : MonoBehaviour, IView
    {
        [SerializeField] private UIGrid uiGrid;
        [SerializeField] private UIScrollView uiScrollView;
        [SerializeField] private Prefab weaponPrefab;

        bool finished;

        public void Show()
        {
            var scene = Nordatro.SingletonMonoBehaviour<MedalShopScene>.Instance;

            scene.SetTitle("魔剣と交換");
            scene.ShowBackButton(true);

            gameObject.SetActive(true);

            // While WeaponShopItems is still null the flag stays false, so a later Show builds the
            // list once the items are there.
            if(finished == false && scene.WeaponShopItems != null)
            {
                finished = true;
                ShowList(scene.WeaponShopItems);
            }

            CheckAllItemPrice ();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Back()
        {
            var scene = Nordatro.SingletonMonoBehaviour<MedalShopScene>.Instance;
            scene.SwitchView("Top");
        }

        /// <summary>
        /// リストを表示する
        /// </summary>
        /// <param name="shopItems">Shop items.</param>
        private void ShowList(Model.MedalShopItem[] shopItems)
        {
            foreach (var shopItem in shopItems)
            {
                // プレハブの生成
                GameObject newObj = weaponPrefab.CloneAsChildren(uiGrid.transform, CloneMode.FollowParent);
                // Each clone starts at the grid origin with unit scale; Reposition below then
                // places the cells.
                newObj.transform.localPosition = Vector3.zero;
                newObj.transform.localScale = Vector3.one;

                // ドラッグスクロールビューにセットしてあげる
                newObj.GetComponent<UIDragScrollView>().scrollView = uiScrollView;

                newObj.SetActive(true);

                // newObj の ExchangeWeapon スクリプトを取ってくる
                var cell = newObj.GetComponent<ExchangeWeapon>();
                cell.Setup(shopItem);
            }

            // Reposition lays out the new children, and ResetPosition returns the scroll view to
            // its start after the content has changed.
            uiGrid.Reposition();
            uiScrollView.ResetPosition();
        }

        private void CheckAllItemPrice()
        {
            foreach (Transform transform in uiGrid.GetChildList())
            {
                GameObject go = transform.gameObject;
                var cell = go.GetComponent<ExchangeWeapon>();
                cell.CheckItemPrice();
            }
        }

        public void CleanUp()
        {
            foreach (Transform child in uiGrid.GetChildList())
            {
                uiGrid.RemoveChild(child);
                Destroy(child.gameObject);
            }

            finished = false;
        }
    }
}
