/*
 * Runs a supply for the weapons queued in SupplyMaker.supplyTargetList. A click first checks the
 * queued MP total against the player's MP and shows the recovery popup when it is short. Otherwise
 * the effect is loaded, Supply sends the ordered ids to the server, and SupplyExecute applies the
 * returned MP, refreshes gauges and plays staggered effects. SupplyExecute then clears
 * SupplyMaker's target, gauge and weapon dictionaries. The supplying flag blocks a second request
 * from the start of loading until the server callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordatro;
using Menu;
using Model;

namespace SupplyEngine
{
    public class SupplyExecuteButton : MonoBehaviour
    {
        [SerializeField] private UICenterOnChild centerOnChild;
        [SerializeField] private UIButton allSelectButton;
        [SerializeField] private UIButton executeButton;

        /// <summary>
        /// Delay before the next RecoveryEffect activates its object. It is reset to 0 in
        /// SetupEffect and raised by 0.3 per weapon in SupplyExecute.
        /// </summary>
        float wait;
        bool supplying;
        GameObject effect;
        protected IEnumerator elementEffect;

        public EquipExcept EquipExcept
        {
            set { equipExcept = value; }
            get { return equipExcept; }
        }
        [SerializeField] private EquipExcept equipExcept;

        public UICenterOnChild CenterOnChild
        {
            set { centerOnChild = value; }
            get { return centerOnChild; }
        }

        IEnumerator SetupEffect()
        {
            int effectId = 13;
            string animationSize = "effect_m";
            AssetLoad.EffectAnimation asset = new AssetLoad.EffectAnimation(effectId);
            IEnumerator load = asset.LoadBundle();
            while (load.MoveNext()) yield return null;
            effect = asset.LoadObject(animationSize); 

            wait = 0;
            Supply();
        }

        IEnumerator RecoveryEffect(Transform parent)
        {
            GameObject newObj = (GameObject) GameObject.Instantiate(effect);
            newObj.transform.parent = parent;
            newObj.transform.localPosition = new Vector3(110, 0, 0);
            newObj.transform.localScale = Vector3.one * 3;

            // The delay is read when the coroutine starts, right after wait was raised. Three
            // weapons therefore wait 0.3, 0.6 and 0.9 seconds, and a checked EquipExcept reuses
            // the last value, 0.9.
            yield return new WaitForSeconds(wait);
            newObj.SetActive(true);

            SoundController.PlaySE (Nordatro.Sound.SE.Recovery);

            UIUnityRenderer renderer = newObj.AddComponent<UIUnityRenderer>();
            renderer.depth = 100;
            renderer.width = renderer.height = 2;
            elementEffect = EffectFinish(newObj.GetComponent<Animator>());
            StartCoroutine(elementEffect);
        }

        IEnumerator EffectFinish(Animator animator)
        {
            AnimatorStateInfo info;
            
            do
            {
                yield return null;
                info = animator.GetCurrentAnimatorStateInfo(0);
            }while(info.normalizedTime < 1.0f);

            animator.gameObject.SetActive(false);
            GameObject.Destroy(animator.gameObject); 
        }

        void OnClick()
		{
			// Shows the recovery popup only when the queued total exceeds the player's MP; an
			// exactly equal total goes ahead.
			if(SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList.Sum(n => n.Value) > UserManager.mp)
			{
				SingletonMonoBehaviour<Nordatro.SceneFront>.Instance.ShowMpRecoveryConfirm(SupplyRecoveryConfirm.PopupType.Standard);
				return;
			}

			if(SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList.Count > 0)
			{
				SupplyStart();
			}
        }

        void SupplyStart()
        {
            // Ignores clicks while a supply is loading or waiting for the server.
            if(supplying) return;
            supplying = true;
            StartCoroutine(SetupEffect());
        }

        void Supply()
        {
            List<ClientWeapon> list = new List<ClientWeapon>();
            foreach(int userWeaponId in SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList.Keys)
            {
                list.Add(DeckManager.userWeapons[userWeaponId]);
            }

            // Because LINQ sorting is stable, the second OrderBy becomes the primary key: deckType
            // first, then deckSequence. For example, (type 2, seq 1), (type 1, seq 3), (type 1,
            // seq 2) are sent as type 1 seq 2, type 1 seq 3, type 2 seq 1.
            int[] userWeaponIds = list.OrderBy(n => n.key.deckSequence).OrderBy(n => n.key.deckType).Select(n => n.userWeapon.id).ToArray();

            ApiCall.SupplyUserWeapon(userWeaponIds, SupplyExecute);
        }

        void SupplyExecute(SupplyResult result)
        {
            supplying = false;
            List<ClientWeapon> list = new List<ClientWeapon>();
            foreach(int userWeaponId in SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList.Keys)
            {
                list.Add(DeckManager.userWeapons[userWeaponId]);
            }

            // Uses the same ordering as Supply, so the first weapon sent gives the voice line.
            // First relies on the queue being non-empty, which OnClick checks before starting.
            ClientWeapon standardWeapon = list.OrderBy(n => n.key.deckSequence).OrderBy(n => n.key.deckType).First();

            if(GameData.VolumeVoice > 0 && standardWeapon.IsLost == false)
            {
                Nordatro.WeaponVoice.Play(standardWeapon.userWeapon.weapon_id, (int)Nordatro.Sound.Voice.WeaponGirl.Charge, true);
            }

            foreach(Model.UserWeapon userWeapon in result.user_weapons)
            {
                ClientWeapon weapon = DeckManager.userWeapons[userWeapon.id];
                weapon.userWeapon.mp = userWeapon.mp;
            }

            //書き換え
            UserManager.nextMpRecoveryTime = result.next_mp_recovery_time;
            UserManager.mp = result.mp;

            SingletonMonoBehaviour<SupplyMaker>.Instance.ResetPlayerMp(UserManager.mp);

            foreach(KeyValuePair<int, GameObject> entry in SingletonMonoBehaviour<SupplyMaker>.Instance.supplytargetGaugeList)
            {
                UI2DSprite gauge = entry.Value.transform.FindChild("MpGauge").GetComponent<UI2DSprite>();
                UI2DSprite tempGauge = entry.Value.transform.FindChild("MpGaugeTemp").GetComponent<UI2DSprite>();
                UILabel value = entry.Value.transform.FindChild("Value").GetComponent<UILabel>();

                GameObject WhiteMask = entry.Value.transform.FindChild("WhiteMask").gameObject;
                WhiteMask.SetActive(false);

                value.text = DeckManager.userWeapons[entry.Key].MpString;
                // The main gauge takes the temporary gauge's fill, and the label is rebuilt from
                // the weapon's updated MP.
                gauge.fillAmount = tempGauge.fillAmount;
            }

            foreach(KeyValuePair<int, GameObject> entry in SingletonMonoBehaviour<SupplyMaker>.Instance.supplyWeaponList)
            {
                Transform parent = entry.Value.transform;
                parent.FindChild("Status").FindChild("SupplyStatus").gameObject.SetActive(false);
                entry.Value.GetComponent<SupplyWeapon>().isStandby = false;
                wait += 0.3f;
                StartCoroutine(RecoveryEffect(parent));
            }

            if(equipExcept.IsCheckd)
            {
                StartCoroutine(RecoveryEffect(equipExcept.gameObject.transform));
            }

            SupplyMaker.nextMp = UserManager.mp;
            SupplyMaker.reduceMp = UserManager.mp;

            // Cleared only after the loops above have read them, and before ReflectAllSelectButton
            // recomputes the party cost.
            SingletonMonoBehaviour<SupplyMaker>.Instance.supplytargetGaugeList.Clear();
            SingletonMonoBehaviour<SupplyMaker>.Instance.supplyTargetList.Clear();
            SingletonMonoBehaviour<SupplyMaker>.Instance.supplyWeaponList.Clear();

			equipExcept.Setup();
            equipExcept.IsCheckd = false;

            ReflectAllSelectButton();
        }

        IEnumerator ResetBGM()
        {
            yield return new WaitForSeconds(0.7f);
        }

        void ReflectAllSelectButton()
        {
            PartyObject partyObject = centerOnChild.centeredObject.GetComponent<PartyObject>();
            if(partyObject != null)
            {
                partyObject.TotalCostSetup();

                // Select-all is disabled when nothing is left to supply. Otherwise it needs MP
                // strictly greater than the total cost and a party that can hunt; for example,
                // cost 40 with MP 40 stays disabled.
                if(partyObject.totalSupplyCost == 0)
                {
                    allSelectButton.isEnabled = false;
                }
                else if(UserManager.mp > partyObject.totalSupplyCost && partyObject.canHunt)
                {
                    allSelectButton.isEnabled = true;
                }
                else
                {
                    allSelectButton.isEnabled = false;
                }
            }
        }
    }
}
