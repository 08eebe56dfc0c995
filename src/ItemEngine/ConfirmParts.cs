/*
 * Drives a confirmation panel for using a stackable upgrade item on the weapon selected in the
 * item scene, reading the selected item and weapon from the ItemScene singleton throughout. Setup
 * starts a loading routine that Update steps once per frame; it resets the buttons, loads the
 * weapon's face texture, fills in the labels and ends with Reflesh. Plus and minus change
 * useValue, and each change goes back through Reflesh, which re-derives the enabled buttons and
 * the previewed next value. Yes sends the use request and, in its callback, switches the panel to
 * its done layout and writes the updated weapon and item quantity back into the scene's lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Global.UI;
using Nordatro;
using System.Linq;

namespace ItemEngine
{
    public class ConfirmParts : MonoBehaviour {

        [SerializeField]
        private UnityEngine.UI.Text headerText;
        [SerializeField]
        private UnityEngine.UI.Text weaponName;
        [SerializeField]
        private UnityEngine.UI.Text currentLevel;
        [SerializeField]
        private UnityEngine.UI.Text nextLevel;
        [SerializeField]
        private UnityEngine.UI.Image labelSprite;
        [SerializeField]
        private UnityEngine.UI.Text itemNameMessage;
        [SerializeField]
        private UnityEngine.UI.Text message;
        [SerializeField]
        private GameObject doneMessageObject;
        [SerializeField]
        private UnityEngine.UI.RawImage weaponFaceImage;
        [SerializeField]
        private UnityEngine.UI.Image arrow;

        [SerializeField]
        private GameObject messageRoot;
        [SerializeField]
        private GameObject controllerRoot;
        [SerializeField]
        private GameObject frameRoot;

        [Space (5)]
        [SerializeField]
        private Sprite limitBreakSprite;
        [SerializeField]
        private Sprite artsLevelSprite;

        [Space (5)]
        [SerializeField]
        private Sprite limitBreakLabelSprite;
        [SerializeField]
        private Sprite artsLavelLabelSprite;
        [SerializeField]
        private  Sprite levelLabelSprite;

        [Space (5)]
        [SerializeField]
        private Sprite limitBreakDoneSprite;
        [SerializeField]
        private Sprite artsLevelDoneSprite;
        [SerializeField]
        private UnityEngine.UI.Image yesButton;
        [SerializeField]
        private GameObject noButton;
        [SerializeField]
        private GameObject doneButton;
        [SerializeField]
        private Animator animator;

        [Space (5)]
        [SerializeField]
        private UnityEngine.UI.Image itemIcon;
        [SerializeField]
        private UnityEngine.UI.Text itemCount;
        [SerializeField]
        private UnityEngine.UI.Text useCount;
        
        [Space (5)]
        [SerializeField]
        private GameObject plusButton;
        [SerializeField]
        private GameObject minusButton;

        private const string confirmMessage = "を使いますか？";
        private const float messageConfirmPosition = 95;
        private const float messageDonePosition = 55;
        private const float frameConfirmPosition = 20;
        private const float frameDonePosition = -90;

        private string finishMessage = string.Empty;
        private int useMaxCount;
        private int useValue;
        private int nextValue;
        private bool loaded;
        /// <summary>
        /// Holds the running _Setup routine; Update advances it and sets it back to null once it
        /// finishes, so null means no load is in progress.
        /// </summary>
        private IEnumerator load;

        /// <summary>
        /// Steps the load routine by hand, one MoveNext per frame, instead of through
        /// StartCoroutine. Unity calls Update only while this component is enabled and its
        /// GameObject active, so the routine pauses while the panel is inactive.
        /// </summary>
        private void Update()
        {
            if(load != null)
            {
                if(!load.MoveNext())
                {
                    load = null;
                }
            }
        }

        public void Setup()
        {
            // Replaces any load still in progress; the earlier routine is dropped and never
            // resumes.
            load = _Setup();
        }

        private IEnumerator _Setup()
        {
            // Resets the panel to its confirm layout: the use count goes back to zero and Yes
            // starts disabled, since nothing is chosen yet.
            useValue = 0;
            animator.SetBool ("IsShow", true);
            currentLevel.gameObject.SetActive (true);
            arrow.gameObject.SetActive (true);
            doneButton.SetActive (false);
            YesButtonEnable (false);
            yesButton.gameObject.SetActive (true);
            noButton.SetActive (true);

            itemIcon.sprite = AssetLoad.ItemIcon.GetIcon (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item_id);
            itemIcon.SetNativeSize ();
            itemCount.text = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.quantity.ToString ();
            weaponName.text = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.weapon.name + "に";

            var parts = new AssetLoad.WeaponParts(SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.weapon_id);
            var loadBundle = parts.LoadBundle();
            // Yielding here spreads each step of the bundle load over its own frame, so the
            // texture is read only after the bundle routine has run to its end.
            while (loadBundle.MoveNext())
            {
                yield return null;
            }
            var texture = parts.LoadTexture ("stand_s1");
                
            // Puts the loaded texture into the icon list at this weapon id as well as onto the
            // face image.
            SingletonMonoBehaviour<ItemScene>.Instance.IconUi.WeaponIconList [SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.weapon_id] = texture;
            weaponFaceImage.texture = texture;
            weaponFaceImage.SetNativeSize ();

            // Fills the current and next labels from the weapon stat that the item type raises;
            // any other type leaves both labels as they were. Reflesh at the end rewrites
            // nextLevel through SetValue.
            switch (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item.type) {
                case "Item::LimitBreak":
                    currentLevel.text = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.mature.ToString ();
                    nextLevel.text = (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.mature + 1).ToString ();

                    break;
                case "Item::ArtsLevelUp":
                    currentLevel.text = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.weapon_arts_level.ToString ();
                    nextLevel.text = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.weapon_arts_level.ToString ();
                    break;
                case "Item::LevelUp":
                    currentLevel.text = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.level.ToString ();
                    nextLevel.text = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.level.ToString ();
                    break;
            }

            useCount.text = "0";
            // SetCount and SetMessage both depend on the selected item's type. SetHeader below
            // clears the header for every type, while SetMessage clears it only for the three
            // known types.
            SetCount ();
            SetMessage ();

            SetMessagePosition (true);
            SetFramePosition (true);

            controllerRoot.SetActive (true);

            SetHeader (string.Empty);

            // Runs last so the buttons and next value match useValue 0: minus and Yes disabled,
            // plus enabled only if the weapon and the stock allow one more.
            Reflesh();
        }

        public void SetHeader(string s){
            headerText.text = s;
        }

        /// <summary>
        /// Computes the usable count as the weapon's remaining headroom for the item's stat plus
        /// one, capped by the held quantity. Example: max_level 20, level 18 and quantity 5 give
        /// count 3 and useMaxCount 3; with quantity 2 it is 2. Unknown item types leave count at 0.
        /// </summary>
        private void SetCount()
        {
            var count = 0;
            var userWeapon = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon;
            switch (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item.type) {
                case "Item::LimitBreak":
                    count = userWeapon.max_limit_break_count + 1 - userWeapon.mature;
                    break;
                case "Item::ArtsLevelUp":
                    count = userWeapon.max_weapon_arts_level + 1 - userWeapon.weapon_arts_level;
                    break;
                case "Item::LevelUp":
                    count = userWeapon.max_level + 1 - userWeapon.level;
                    break;
                default:
                    break;
            }
            useMaxCount = Mathf.Min (count, SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.quantity);
        }

        /// <summary>
        /// Shows the item name with the confirm prompt and the label sprite for the item type,
        /// hiding the done message; unknown types keep the previous label sprite and message text.
        /// </summary>
        private void SetMessage()
        {
            itemNameMessage.text = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item.name;
			doneMessageObject.SetActive (false);

            switch (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item.type) {
                case "Item::LimitBreak":
                    headerText.text = string.Empty;
                    labelSprite.sprite = limitBreakLabelSprite;
                    message.text = confirmMessage;
                    break;
                case "Item::ArtsLevelUp":
                    headerText.text = string.Empty;
                    labelSprite.sprite = artsLavelLabelSprite;
                    message.text = confirmMessage;
                    break;
                case "Item::LevelUp":
                    headerText.text = string.Empty;
                    labelSprite.sprite = levelLabelSprite;
                    message.text = confirmMessage;
                    break;
                default:
                    break;
            }

            labelSprite.SetNativeSize ();
        }

        /// <summary>
        /// Moves messageRoot vertically while keeping its x: y 95 for the confirm layout, y 55 for
        /// the done layout. Z is always set to 0.
        /// </summary>
        private void SetMessagePosition(bool isConfirm)
        {
            messageRoot.transform.localPosition = isConfirm ? new Vector3(messageRoot.transform.localPosition.x, messageConfirmPosition, 0) : new Vector3(messageRoot.transform.localPosition.x, messageDonePosition, 0);
        }

        /// <summary>
        /// Same as SetMessagePosition but for frameRoot, with y 20 when confirming and -90 when
        /// done.
        /// </summary>
        private void SetFramePosition(bool isConfirm)
        {
            frameRoot.transform.localPosition = isConfirm ? new Vector3(frameRoot.transform.localPosition.x, frameConfirmPosition, 0) : new Vector3(frameRoot.transform.localPosition.x, frameDonePosition, 0);
        }

        /// <summary>
        /// There is no bound check here; useValue stays in range only because Reflesh greys out
        /// plus and marks it taboo at the limit.
        /// </summary>
        public void OnPlusButton()
        {
            useValue++;

            Reflesh ();
        }

        /// <summary>
        /// Going below zero is held off the same way: minus is enabled only while useValue is above
        /// 0.
        /// </summary>
        public void OnMinusButton()
        {
            useValue--;

            Reflesh ();
        }

        /// <summary>
        /// Hides the panel through the animator and shows the loading indicator before the request.
        /// Everything that updates the display happens inside the callback, so until it runs the
        /// panel stays hidden behind the loading indicator.
        /// </summary>
        public void OnYesButton()
        {
            animator.SetBool ("IsShow", false);
            SceneFront.TryShowLoading (true, true);
            useCount.gameObject.SetActive (false);

            // Sends the item id, the user weapon id and useValue; the callback value carries the
            // updated user weapon.
            ApiCall.UseItem (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item_id, SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.id, useValue, v => {
                message.text = "×" + useValue;
                yesButton.gameObject.SetActive (false);
                noButton.SetActive (false);
                doneButton.SetActive (true);
                doneMessageObject.SetActive (true);
                currentLevel.gameObject.SetActive (false);
                arrow.gameObject.SetActive (false);

                // Rebuilds the weapon list keyed by user weapon id so that the returned weapon
                // replaces the entry with the same id; ToDictionary throws if two entries share an
                // id. WeaponList and the cached user_weapons array are both rebuilt from the same
                // dictionary so they stay in step.
                var weaponDictionary = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.WeaponList.ToDictionary(m => m.userWeapon.id, m => m);
                weaponDictionary[v.user_weapon.id] = new ClientWeapon(v.user_weapon);
                SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.WeaponList = weaponDictionary.Values.ToList();
                SingletonMonoBehaviour<ItemScene>.Instance.IconUi.WeaponListCache.user_weapons = weaponDictionary.Values.Select (n => n.userWeapon).ToArray();
                SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.ListUpdate();
                
                // UseFinish shows the panel again, now with the done layout set above.
                UseFinish ();

                // Deducts the used count locally instead of reading a new quantity from the
                // response, e.g. quantity 5 and useValue 3 leave 2.
                SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.quantity = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.quantity - useValue;
                SingletonMonoBehaviour<ItemScene>.Instance.GeneralUi.SetItem (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item_id , SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.quantity);
                controllerRoot.SetActive (false);

                SetMessagePosition (false);
                SetFramePosition (false);
                // Loading is hidden last, after the done layout is positioned.
                SceneFront.TryShowLoading (false, true);
            }); 
        }

        public void OnNoButton()
        {
            // Closes without touching useCount, which only OnYesButton hides.
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Enabled means white and not taboo; disabled means grey with SetTaboo(true).
        /// </summary>
        private void ButtonEnable(GameObject buttonObj, bool value)
        {
            buttonObj.GetComponent<UnityEngine.UI.Image>().color = value ? Color.white : Color.grey;
            buttonObj.GetComponent<ButtonEvent>().SetTaboo(!value);
        }

        /// <summary>
        /// Recomputes everything that depends on useValue; each change to useValue is followed by a
        /// call here.
        /// </summary>
        private void Reflesh()
        {
            useCount.text = useValue.ToString ();

            ButtonEnable(plusButton, CheckPlusButton());
            ButtonEnable(minusButton, CheckMinusButton());
            ButtonEnable(yesButton.gameObject, CheckYesButton());

            SetValue();
        }

        private bool CheckPlusButton()
        {
            // Plus needs room on both sides: the weapon stat must stay below its maximum and the
            // stock must exceed useValue.
            return CheckMax() && CheckUseLimit();
        }

        private bool CheckMinusButton()
        {
            return CheckUseCountZero();
        }

        private bool CheckYesButton()
        {
            return CheckUseCountZero();
        }

        /// <summary>
        /// True while one more item would still keep the stat at or under its maximum. Example for
        /// LimitBreak with max_mature 5 and mature 3: useValue 1 gives 5 &gt; 4, true; useValue 2
        /// gives 5 &gt; 5, false, so plus turns off once useValue reaches max_mature minus mature.
        /// Unknown types return false.
        /// </summary>
        private bool CheckMax()
        {
            var userWeapon = SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon;
            // Reassigns the weapon's master record from MasterData on the shared user weapon
            // object each time this check runs.
            userWeapon.weapon = MasterData.GetWeapon(userWeapon.weapon_id);
            switch (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item.type) {
                case "Item::LimitBreak":
                        return userWeapon.max_mature > useValue + userWeapon.mature;
                case "Item::ArtsLevelUp":
                        return userWeapon.max_weapon_arts_level > useValue + userWeapon.weapon_arts_level;
                case "Item::LevelUp":
                        return userWeapon.max_level > userWeapon.level + useValue;
                default:
                        return false;
            }
        }

        private bool CheckUseLimit()
        {
            // With quantity 3, plus stays enabled for useValue 0 to 2, so useValue can reach 3 at
            // most.
            return SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.quantity > useValue;
        }

        /// <summary>
        /// Minus and Yes share this rule: both need at least one item chosen.
        /// </summary>
        private bool CheckUseCountZero()
        {
            return useValue > 0;
        }

        /// <summary>
        /// Previews the resulting stat as the current value plus useValue, e.g. level 10 with
        /// useValue 3 shows 13; unknown types leave nextLevel unchanged.
        /// </summary>
        private void SetValue()
        {
            switch (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item.type) {
                case "Item::LimitBreak":
                    nextLevel.text = (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.mature + useValue).ToString();
                    break;
                case "Item::ArtsLevelUp":
                    nextLevel.text = (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.weapon_arts_level + useValue).ToString();
                    break;
                case "Item::LevelUp":
                    nextLevel.text = (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedWeapon.userWeapon.level + useValue).ToString();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same effect as ButtonEnable, applied to the Image field directly; _Setup uses it to
        /// disable Yes before Reflesh evaluates it again.
        /// </summary>
        private void YesButtonEnable(bool value)
        {
            yesButton.color = value ? Color.white : Color.grey;
            yesButton.GetComponent<Global.UI.ButtonEvent>().SetTaboo(!value);
        }

        /// <summary>
        /// Shows useCount again after OnYesButton hid it, so it is visible the next time the panel
        /// opens.
        /// </summary>
        public void OnDoneButton()
        {
            gameObject.SetActive (false);
            useCount.gameObject.SetActive (true);
        }

        /// <summary>
        /// Shows the panel again through the animator and asks the weapon list to update its scroll
        /// view.
        /// </summary>
        private void UseFinish()
        {
            switch (SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.SelectedItem.item.type) {
                case "Item::LimitBreak":
                    
                    break;
                case "Item::ArtsLevelUp":
                    
                    break;
                default:
                    break;
            }
            animator.SetBool ("IsShow", true);
            SingletonMonoBehaviour<ItemScene>.Instance.WeaponUi.UpdateScroll ();
        }
    }   
}
