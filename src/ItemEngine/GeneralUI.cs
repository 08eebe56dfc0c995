/*
 * Holds the item scene's shared header, footer and button controls, and exposes the confirm,
 * generate-confirm and sort panels to other scene code. Back and filter presses branch on the
 * scene's current state name and act only for "WeaponList" and "Icon". The list change and
 * generate buttons toggle flags on the scene's IconUi, pick the matching sprite and rebuild the
 * item view through MakeItems.
 */
using UnityEngine;
using System.Linq;
using Nordatro;

namespace ItemEngine
{
    public class GeneralUI : MonoBehaviour {

        [SerializeField]
        private GameObject footer;
        [SerializeField]
        private GameObject header;
        [SerializeField]
        private UnityEngine.UI.Text headerText;

        [SerializeField]
        private ConfirmParts confirm;
        public ConfirmParts Confirm {
            get {
                return confirm;
            }
        }

        [SerializeField]
        private GenerateConfirmParts generateConfirm;
        public GenerateConfirmParts GenerateConfirm {
            get {
                return generateConfirm;
            }
        }

        [SerializeField]
        private SortParts sortParts;
        public SortParts SortParts {
            get {
                return sortParts;
            }
        }

        [SerializeField]
        private ItemSort itemSort;
        public ItemSort ItemSort {
            get {
                return itemSort;
            }
        }

        [Space (5)]
        [SerializeField]
        private GameObject itemHeader;
        [SerializeField]
        private GameObject filterButton;
        [SerializeField]
        private GameObject generateButton;
        [SerializeField]
        private GameObject listChangeButton;

        [Space (5)]
        [SerializeField]
        private Sprite[] listChangeButtonSprites;
        [SerializeField]
        private Sprite[] generateButtonSprites;

        private const float itemListPathSize = 272f;
        private const float weaponListPathSize = 400f;

        public void FooterActive(bool value)
        {
            footer.SetActive (value);
        }

        public void HeaderActive(bool value)
        {
            header.SetActive (value);
        }

        public void SetHeaderText(string _text)
        {
            headerText.text = _text;
        }

        public void ConfirmEnable(bool value)
        {
            confirm.gameObject.SetActive (value);
        }

        public void GenerateConfirmEnable(bool value)
        {
            generateConfirm.gameObject.SetActive (value);
        }

        /// <summary>
        /// In the weapon list this sends the Load event; on the icon screen it asks SceneManager to
        /// go Home. Other states do nothing.
        /// </summary>
        public void OnBackButton()
        {
            switch (SingletonMonoBehaviour<ItemScene>.Instance.CurrentStateName) {
                case "WeaponList":
                    SingletonMonoBehaviour<ItemScene>.Instance.SendEvent (ItemScene.SceneSendKey.Load);
                    break;
                case "Icon":
                    SceneManager.TryAction (manager => {
                            manager.SendEvent (SceneSendKey.Home);
                        });
                    break;
            }
        }

        /// <summary>
        /// Only true changes anything: it sets the header width to 272 and keeps its height.
        /// </summary>
        public void FilterButtonEnable(bool value)
        {
            if (value) {

                var rectTransform = header.GetComponent<RectTransform> ();
                rectTransform.sizeDelta = new Vector2 (itemListPathSize, rectTransform.sizeDelta.y);
            }
        }

        /// <summary>
        /// Widens the header like FilterButtonEnable when true, then greys out or restores both
        /// buttons for either value.
        /// </summary>
        public void ButtonsEnable(bool value)
        {
            if (value) {
                var rectTransform = header.GetComponent<RectTransform> ();
                rectTransform.sizeDelta = new Vector2 (itemListPathSize, rectTransform.sizeDelta.y);
            } 
            ButtonEnable (generateButton, value);
            ButtonEnable (listChangeButton, value);
        }

        /// <summary>
        /// A disabled button turns grey and gets SetTaboo(true).
        /// </summary>
        private void ButtonEnable(GameObject button, bool value)
        {
            button.GetComponent<UnityEngine.UI.Image>().color = value ? Color.white : Color.gray; 
            button.GetComponent<Global.UI.ButtonEvent>().SetTaboo(!value);
        }

        public void ItemHeaderEnable(bool value)
        {
            itemHeader.SetActive (value);
        }

        public void SetItem(int itemId ,int count)
        {
        }

        /// <summary>
        /// Index 0 of each sprite array is used when its flag is true and index 1 when it is false,
        /// so both arrays need at least two entries. Only the list change sprite is resized to
        /// native size.
        /// </summary>
        public void SetupButtons()
        {
            listChangeButton.GetComponent <UnityEngine.UI.Image>().sprite = SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsIcon ? listChangeButtonSprites [0] : listChangeButtonSprites [1];
            listChangeButton.GetComponent <UnityEngine.UI.Image>().SetNativeSize ();
            generateButton.GetComponent <UnityEngine.UI.Image>().sprite = SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsGenerate ? generateButtonSprites [0] : generateButtonSprites [1];
        }

        /// <summary>
        /// The weapon list state opens SortParts and the icon state opens ItemSort; each is
        /// activated before its tween starts.
        /// </summary>
        public void OnFilterButton()
        {
            switch (SingletonMonoBehaviour<ItemScene>.Instance.CurrentStateName) {
                case "WeaponList":
                    SortParts.gameObject.SetActive (true);
                    SortParts.TweenEnable(true);
                    break;
                case "Icon":
                    ItemSort.gameObject.SetActive (true);
                    ItemSort.TweenEnable(true);
                    break;
                    
            }
        }

        public void OnListChangeButton()
        {
            // Flips IsIcon first so that the sprite chosen below matches the new mode before the
            // items are rebuilt.
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsIcon = SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsIcon ? false : true;
            listChangeButton.GetComponent <UnityEngine.UI.Image>().sprite = SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsIcon ? listChangeButtonSprites [0] : listChangeButtonSprites [1];
            listChangeButton.GetComponent <UnityEngine.UI.Image>().SetNativeSize ();
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.MakeItems ();
        }

        public void OnGenerateButton()
        {
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsGenerate = SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsGenerate ? false : true;
            generateButton.GetComponent <UnityEngine.UI.Image>().sprite = SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsGenerate ? generateButtonSprites [0] : generateButtonSprites [1];

            // In generate mode the list keeps only cached items whose master record lists at least
            // one material; otherwise it is the whole cache. Either way a new list is built from
            // ItemListCache, so no earlier filtering carries over.
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemList = !SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsGenerate ? SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemListCache.user_items.ToList () : SingletonMonoBehaviour<ItemScene>.Instance.IconUi.ItemListCache.user_items.Where (v => Nordatro.MasterData.GetItem(v.item_id).item_materials.Length>0).ToList ();
            // The header switches between two fixed titles to match the mode.
            headerText.text = SingletonMonoBehaviour<ItemScene>.Instance.IconUi.IsGenerate ? "アイテム生成" : "アイテム一覧";
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.MakeItems ();
        }
    }   
}
