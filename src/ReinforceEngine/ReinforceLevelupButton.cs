/*
 * Drives the weapon level-up button. A click disables the three buttons and shows the
 * mochi_enhance_kiri face. After 0.3 seconds it asks the server to raise the selected weapon from
 * ReinforceMaker's currentLevel to nextLevel. OnFinished applies the reply to the weapon's list
 * entry, the deck and the ruby count, and restores the normal face. It then re-enables the
 * buttons, re-sorts and sends the Effect scene event.
 */
namespace ReinforceEngine
{
    using System.Collections;
    using ClientData;
    using Menu;
    using Model;
    using UnityEngine;
    using Nordatro;

    public class ReinforceLevelupButton : MonoBehaviour
    {
        #region Constant Variables

        private const string mochiFaceKiri = "mochi_enhance_kiri";
        private const string mochiFaceEnter = "mochi_enhance_nomal";

        #endregion

        [SerializeField]
        private UITexture mochiSprite;

        /// <summary>
        /// Set from the click until the server reply arrives, so Update keeps the button disabled
        /// during the 0.3 second wait and the request.
        /// </summary>
        private bool clicked = false;

        [SerializeField]
        private UIButton button;

        [SerializeField]
        private UIButton plusButton;

        [SerializeField]
        private UIButton minusButton;

        #region Unity Functions

        private void OnClick()
        {
            this.ButtonEnable(false);
            this.clicked = true;
            this.StartCoroutine(this.MochiFaceChange());
        }

        private void ButtonEnable(bool value) {
            this.button.isEnabled = value;
            this.plusButton.isEnabled = value;
            this.minusButton.isEnabled = value;
        }

        /// <summary>
        /// Runs every frame: the button is disabled while current equals next (no levels to add) or
        /// a request is pending, and enabled otherwise.
        /// </summary>
        private void Update()
        {
            if (Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.currentLevel == Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel || this.clicked)
            {
                this.GetComponent<UIButton>().isEnabled = false;
            } else
            {
                this.GetComponent<UIButton>().isEnabled = true;
            }
        }

        #endregion

        #region Private Methods

        private void ReinforceAction()
        {
            // Sends the number of levels to add, not the target level: current 3 and next 7
            // request 4 levels.
            ApiCall.ReinforceUserWeapon(Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.userWeaponId, Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.nextLevel - Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.currentLevel, this.OnFinished);
        }

        private void OnFinished(ReinforceResult response)
        {
            // The list entry is looked up by the weapon id in the reply, and the new ClientWeapon
            // is given the selected weapon's key before it refreshes that entry.
            var listContent = Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.contentsList[response.user_weapon.id];
            ClientWeapon cw = new ClientWeapon(response.user_weapon);
            cw.key = Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.selectedWeapon.key;
            this.UpdateWeaponInfo(listContent, cw);
            DeckManager.UpdateUserWeapon(response.user_weapon);
            this.mochiSprite.mainTexture = Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(ReinforceLevelupButton.mochiFaceEnter);
            UserManager.ruby = response.ruby_amount;
            this.clicked = false;
            this.button.isEnabled = true;
            Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.Sort();
            Nordatro.SingletonMonoBehaviour<ReinforceSceneManager>.Instance.SendEvent(ReinforceSceneManager.SceneSendKey.Effect);
            ButtonEnable(true);
        }

        private void UpdateWeaponInfo(GameObject weaponObject, ClientWeapon cw)
        {
            weaponObject.GetComponent<ListWeapon>().SetupWeapon(cw);
        }

        private IEnumerator MochiFaceChange()
        {
            this.mochiSprite.mainTexture = Nordatro.SingletonMonoBehaviour<ReinforceMaker>.Instance.GetParts(ReinforceLevelupButton.mochiFaceKiri);
            yield return new WaitForSeconds(0.3f);
            this.ReinforceAction();
        }
        #endregion
    }
}
