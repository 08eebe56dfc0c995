/*
 * Renders one repair dock slot in the hospital bed list and handles its buttons. Setup turns on
 * exactly one of four state objects (addition, repairing, locked, empty), chosen from the dock
 * record and the weapon it holds. The list's per-frame Update then calls UpdateFace, UpdateTimer
 * and UpdateCurtain on each item. A dock matching State.DryDock plays a curtain sequence through
 * the BedIn enumerator, which is stepped by hand and blocks weapon selection and speed repair
 * until it ends. Speed-repair requests go through a confirm panel and, on yes, are sent as a Leave
 * event with HighSpeed set.
 */
using DG.Tweening;
using Nordatro;
using Nordatro.UI;
using Menu;
using Model;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Mail;
using Hospital.Task;

namespace Hospital.UI
{
    public class BedItem : MonoBehaviour, IReuseItem
    {
        [SerializeField]
        GameObject emptyObject;
        [SerializeField]
        GameObject dockObject;
        [SerializeField]
        GameObject additionObject;
        [SerializeField]
        GameObject lockObject;

        [SerializeField, Space(10)]
        RawImage faceImage;
        [SerializeField]
        Image rarityIcon;
        [SerializeField]
        Image hpBar;
        [SerializeField]
        Image elementIcon;
        [SerializeField]
        Image typeIcon;
        [SerializeField]
        Text weaponName;
        [SerializeField]
        Text timerText;
        [SerializeField]
        GameObject loading;
        [SerializeField]
        GameObject lostIcon;
        [SerializeField]
        private Animator curtainAnimator;
        //---------------------------------------------
        Dock dock;
        /// <summary>
        /// Weapon resting in this dock, or null when the dock holds none; UpdateTimer sets it back
        /// to null when the repair time runs out.
        /// </summary>
        UserWeapon uWeapon;
        /// <summary>
        /// Curtain sequence, advanced one step per UpdateCurtain call rather than started with
        /// StartCoroutine; a non-null value means the sequence is still running.
        /// </summary>
        IEnumerator bedin;
        /// <summary>
        /// Face fade tween, built once with auto-kill off so a recycled item can restart it; killed
        /// in OnDestroy.
        /// </summary>
        Tween faceTween;

        public void UpdateItem(int count)
        {
            // Called by the reusing scroll with a list index, which must be valid for Data.Docks.
            Setup(HospitalManager.Data.Docks[count]);
        }

        public void Setup(Dock data)
        {
            dock = data;
            // Drops any unfinished curtain sequence left from the dock this recycled item showed
            // before.
            bedin = null;
            //------------------------------
            emptyObject.SetActive(false);
            dockObject.SetActive(false);
            additionObject.SetActive(false);
            lockObject.SetActive(false);
            curtainAnimator.gameObject.SetActive(false);
            //------------------------------
            uWeapon = HospitalManager.Data.GetUserWeapon(dock.user_weapon_id);
            int addition = HospitalManager.Data.AdditionSequence;
            if (dock.locked && dock.unlock_cost != null && dock.sequence == addition)
            {   //"追加ドッグ開放" この場所は追加ドッグ開放の場所のため、option_levelを表示する。
                additionObject.SetActive(true);
            }
            else if (0 < dock.finish_time && uWeapon != null)
            {   //修復中ならば
                if (dock.sequence == HospitalManager.State.DryDock)
                {   //ドック入り中のドックなら
                    emptyObject.SetActive(true);
                    bedin = BedIn(dock, uWeapon);
                    // The first step runs at once so the curtain object is activated in this same
                    // frame; later steps come from UpdateCurtain.
                    bedin.MoveNext();
                }
                else
                {   //通常更新
                    dockObject.SetActive(true);
                    SetupWeapon(dock, uWeapon);
                }
            }
            else if (dock.locked)
            {   //空いているが、解禁してない
                lockObject.SetActive(true);
            }
            else
            {   //この場所は空いている
                emptyObject.SetActive(true);
            }
        }

        void SetupWeapon(Dock deck, UserWeapon uWeapon)
        {
            Weapon weapon = uWeapon.TryGetWeapon();
            weaponName.text = weapon.name;
            hpBar.fillAmount = uWeapon.HpRate();
            rarityIcon.sprite = IconAtlas.RarityIcon(weapon.rarity_code);
            rarityIcon.SetNativeSize();
            elementIcon.sprite = IconAtlas.ElementIcon(weapon.element_id);
            elementIcon.SetNativeSize();
            typeIcon.sprite = IconAtlas.WeaponTypeMiniIcon(weapon.weapon_type_id);
            typeIcon.SetNativeSize();
            lostIcon.SetActive(uWeapon.IsLost());
            //------------------------
            HospitalManager.Asset.LoadGirlFace(uWeapon);
            loading.SetActive(true);
            faceImage.enabled = false;
            // No fade on this first attempt, so a face that is already available appears at once;
            // later per-frame calls fade it in over 0.3 seconds.
            UpdateFace(false);
            UpdateTimer();
        }

        public void UpdateFace(bool tween = true)
        {
            // An enabled image means the face is already set, so after the first success every
            // call returns here until SetupWeapon disables the image again.
            if(uWeapon == null || faceImage.enabled)
            {
                return;
            }
            faceImage.texture = HospitalManager.Asset.GetGirlFace(uWeapon);
            if(faceImage.texture != null)
            {
                faceImage.enabled = true;
                faceImage.SetNativeSize();
                loading.SetActive(false);
                if (tween)
                {
                    // Alpha starts at 0 so the fade runs from fully transparent to opaque.
                    faceImage.color = new Color(1f, 1f, 1f, 0f);
                    if (faceTween == null)
                    {
                        faceTween = faceImage.DOFade(1f, 0.3f).SetAutoKill(false);
                    }
                    else
                    {
                        faceTween.Restart();
                    }
                }
            }
        }

        public void UpdateCurtain()
        {
            // MoveNext returns false once BedIn has finished; the field is then cleared, which
            // allows selection and speed repair again.
            if (bedin != null && !bedin.MoveNext())
            {
                bedin = null;
            }
        }

        IEnumerator BedIn(Dock dock, UserWeapon uWeapon)
        {
            curtainAnimator.gameObject.SetActive(true);
            // Animator state can only be read once the object is active and enabled, so frames are
            // skipped until then.
            while (!curtainAnimator.isActiveAndEnabled)
            {
                yield return null;
            }
            AnimatorStateInfo info;
            // Waits at least one frame, then until the Close state has played through (normalized
            // time 1 or more).
            do
            {
                yield return null;
                info = curtainAnimator.GetCurrentAnimatorStateInfo(0);
            }
            while (!info.IsName("Close") || info.normalizedTime < 1f);

            // Once the curtain is closed, State.DryDock is reset to 0 and the weapon is set up
            // behind the curtain before it opens.
            HospitalManager.State.DryDock = 0;
            emptyObject.SetActive(false);
            dockObject.SetActive(true);
            SetupWeapon(dock, uWeapon);
            curtainAnimator.SetBool("IsOpen", true);
            do
            {
                yield return null;
                info = curtainAnimator.GetCurrentAnimatorStateInfo(0);
            }
            while (!info.IsName("Open") || info.normalizedTime < 1f);
            // Hidden again when Open finishes; the enumerator then ends and UpdateCurtain clears
            // bedin.
            curtainAnimator.gameObject.SetActive(false);
        }

        public void UpdateTimer()
        {
            // A dock with no repair running (finish_time below 1) has no timer to show.
            if (dock == null || dock.finish_time < 1)
            {
                return;
            }
            // Remaining seconds; for example 3725 becomes a TimeSpan of 1 hour, 2 minutes and 5
            // seconds before formatting.
            int timeleft = HospitalManager.Data.GetAdvancedTime(dock);
            if (0 < timeleft)
            {
                timerText.text = new TimeSpan(0, 0, timeleft).ToStringView();
            }
            else
            {
                // Repair finished: the weapon and dock objects are updated in place to full HP and
                // an empty dock, and the slot switches to its empty look.
                if (uWeapon != null)
                {
                    uWeapon.in_dock = false;
                    uWeapon.hp = uWeapon.max_hp;
                    uWeapon = null;
                }
                dock.user_weapon_id = 0;
                dock.finish_time = 0;
                dock.time_left = 0;
                emptyObject.SetActive(true);
                dockObject.SetActive(false);
            }
        }

        public void SelectWeapon()
        {
            // Ignored while the curtain sequence is running.
            if (bedin == null)
            {
                HospitalManager.State.DockSequence = dock.sequence;
                HospitalManager.State.SendEvent(EventKey.Weapons);
            }
        }

        public void SpeedRecovery()
        {
            if (bedin != null)
            {   //ドッグに入場中は、操作不可とする
                return;
            }
            // A lost weapon is priced by Data.LostCost and uses the repair panel; any other weapon
            // uses the dock's speed-repair cost. When the price is higher than
            // UserManager.Emerald, for example 50 against 30 held, control falls through to the
            // shortage message.
            if (uWeapon.IsLost())
            {
                int lostCost = HospitalManager.Data.LostCost;
                if (lostCost <= UserManager.Emerald)
                {
                    HospitalManager.Front.RepairConfirm.Show(LeaveAction);
                    return;
                }
            }
            else if (dock.speed_repair_emerald_cost <= UserManager.Emerald)
            {
                HospitalManager.Front.SpeedConfirm.Show(dock, LeaveAction);
                return;
            }
            SceneFront.TryShowConfirm("エメラルドが不足しています");
        }

        /// <summary>
        /// Callback from either confirm panel. A no answer does nothing; a yes fills State with the
        /// dock, the weapon and the high-speed flag before the Leave event is sent.
        /// </summary>
        void LeaveAction(bool yes)
        {
            if (yes)
            {
                HospitalManager.State.DockSequence = dock.sequence;
                HospitalManager.State.UserWeaponId = uWeapon.id;
                HospitalManager.State.HighSpeed = true;
                HospitalManager.State.SendEvent(EventKey.Leave);
                SceneFront.TryShowLoading(true, true);
            }
        }

        /// <summary>
        /// Sends the Addition event for this dock's sequence; no cost is checked here.
        /// </summary>
        public void AdditionDock()
        {
            HospitalManager.State.DockSequence = dock.sequence;
            HospitalManager.State.SendEvent(EventKey.Addition);
        }

        /// <summary>
        /// The tween is not auto-killed, so it is released here together with the item.
        /// </summary>
        void OnDestroy()
        {
            if (faceTween != null)
            {
                faceTween.Kill();
                faceTween = null;
            }
        }
    }
}
