/*
 * Builds and runs the confirmation dialog for creating one item from its materials. Setup reads
 * the selected item from the scene's WeaponUi and adds one RequireItem row per material to the
 * grid, showing owned versus required counts. It styles the yes button as usable only when every
 * material suffices. OnYesButton sends the compose request; its callback applies the same material
 * deduction to the local item cache, rebuilds the item list and closes the dialog. Setup must run
 * before OnYesButton, because ComposeItem uses the targetItem and _materials that Setup stores.
 */
using System.Linq;
using Global.UI;
using Model;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;

namespace ItemEngine
{
    public class GenerateConfirmParts : MonoBehaviour
    {
        [SerializeField] private Text message;
        [SerializeField] private GameObject requireItemPrefab;
        [SerializeField] private UIGrid grid;
        [SerializeField] private ButtonEvent yesButton;
        [SerializeField] private Image iconImage;

        /// <summary>
        /// Master-data record of the item to create, kept from Setup for ComposeItem.
        /// </summary>
        private Model.Item targetItem;
        private ItemMaterial[] _materials;

        public void Setup()
        {
            targetItem = MasterData.GetItem(SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item_id);
            _materials = targetItem.item_materials;
            var materialMessage = string.Empty;

            // Stays true only while every material checked so far is owned in the required amount.
            var isTaboo = true;
            iconImage.sprite = AssetLoad.ItemIcon.GetIcon(targetItem.id);
            iconImage.SetNativeSize();

            var dict = SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemList
                .ToDictionary(v => v.item_id, v => v);

            foreach (var mat in _materials)
            {
                // The owned count comes from the first cached user item with the material's id;
                // First needs such an entry to exist.
                var quantity = SingletonMonoBehaviour<ItemScene>.Instance.IconUi
                    .ItemListCache.user_items.Where((v, i) => v.item_id == mat.material_item_id).First().quantity;

                var material = MasterData.GetItem(mat.material_item_id);
                materialMessage += string.Format("「{0}」 ×{1}個\n", material.name, mat.quantity);

                var obj = Instantiate(requireItemPrefab);
                // Assigning parent keeps the world placement, so local position and scale are
                // reset to fit the grid layout.
                obj.transform.parent = grid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                var parts = obj.GetComponent<RequireItem>();
                parts.Setup(material.id, quantity, mat.quantity);

                if (isTaboo)
                {
                    // Since isTaboo is true here, this reduces to quantity >= mat.quantity; owning
                    // 2 of a required 3 sets it false for the rest of the loop.
                    isTaboo = isTaboo == quantity >= mat.quantity;
                }
            }

            var mainMessage = string.Format("「{0}」×{1}個を\n", targetItem.name, 1);
             
            message.text = mainMessage + materialMessage + "から生成しますか？";
            yesButton.SetTaboo(!isTaboo);
            yesButton.GetComponent<Image>().color = isTaboo ? Color.white : Color.gray;

            // Asks the NGUI grid to lay out the newly added rows.
            grid.repositionNow = true;
        }
        public void OnYesButton()
        {
            SceneFront.TryShowLoading(true, true);
            var targetId = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item_id;
            ApiCall.ComposeItem(targetId, (result) =>
            {
                ComposeItem();
                SingletonMonoBehaviour<ItemScene>.Instance.IconUi.MakeItems();
                OnNoButton();

                var message = string.IsNullOrEmpty(result.message)
                    ? "生成に成功しました!!"
                    : result.message;

                SceneFront.TryShowItemConfirm(
                    message,
                    SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item_id,
                    "アイテム生成成功!!",
                    () =>
                    {
                        SceneFront.TryShowLoading(false, true);
                    });
                
            });
        }
        

        /// <summary>
        /// Mirrors the compose in the local cache. For example, a material owned 5 that needs 3
        /// drops to 2, and the target rises by 1, but only if it already has an entry.
        /// </summary>
        private void ComposeItem()
        {
            foreach (var v in SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemListCache.user_items)
            {
                
                foreach (var m in _materials)
                {
                    if (m.material_item_id != v.item_id) continue;
                    v.quantity = v.quantity - m.quantity;
                }
                if (v.item_id == targetItem.id)
                {
                    v.quantity = v.quantity + 1;
                }
            }
        }

        public void OnNoButton()
        {
            gameObject.SetActive(false);

            DestroyRequireParts();
        }

        /// <summary>
        /// Removes every child of the grid, so the next Setup starts from an empty list.
        /// </summary>
        public void DestroyRequireParts()
        {
            foreach (Transform v in grid.transform)
            {
                Destroy(v.gameObject);
            }
        }
    }
}
