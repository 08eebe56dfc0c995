/*
 * Drives one repair dock slot. Setup or SetupRepair picks one of four looks from the dock data:
 * unlock button, weapon under repair, empty, or masked standby. While the scene is in Top, Update
 * counts the dock's time_left down once per second. At zero it empties the slot and writes the
 * finished state back into RepairMaker.docks and DeckManager.userWeapons. Face textures are polled
 * from a cache each frame until available. CurtainOpen runs a two-part curtain tween and ignores
 * clicks while it plays.
 */
using System;
using UnityEngine;
using System.Collections;
using Nordatro;
using Nordatro.UI;
using Model;
using Menu;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;


namespace RepairEngine
{
    using System.Linq;

    public class RepairDock : MonoBehaviour
    {
        [SerializeField] private GameObject emptyIcon;
        /// <summary>
        /// Public so RepairConfirm can copy the remaining-time text.
        /// </summary>
        [SerializeField] public UILabel timeLabel;
        [SerializeField] private GameObject speedRepairButton;
        [SerializeField] private UITexture faceTexture;
        [SerializeField] private GameObject dockOpenObject;
        [SerializeField] private GameObject mask;
        public GameObject Mask
        {
            set { mask = value; }
            get { return mask; }
        }
        
        [SerializeField] private UILabel weaponName;
        [SerializeField] private UI2DSprite frame;
        [SerializeField] private UI2DSprite hpGauge;
        [SerializeField] private GameObject hpObject;
        [SerializeField] private UI2DSprite rarityLabel;
        [SerializeField] private UISprite repairStatus;
        [SerializeField] private UI2DSprite karte;
        [SerializeField] private UI2DSprite curtain;
        [SerializeField, FormerlySerializedAs("collider")] private BoxCollider boxCollider;

        [SerializeField] private AnimationCurve curtainCurve;

        /// <summary>
        /// Weapon in the dock, set when the dock data shows a running repair for a known weapon;
        /// OnClick reads its weapon id.
        /// </summary>
        [SerializeField] public ClientWeapon weapon;

        private bool isRepair = false;
        /// <summary>
        /// True while the curtain tween runs; clicks are ignored, and an emptied dock keeps its
        /// collider off.
        /// </summary>
        private bool isCurtain;
        private int requireItemCount;

        private Model.Dock dock;
        private TimeSpan ts;

        public int dockSequence;
        public int requireEmeraldCount;
        public bool isOpen;

        
        public bool IsRepair
        {
            set { isRepair = value; }
            get { return isRepair; }
        }

        public int RequireItemCount
        {
            get { return requireItemCount; }
        }

        public Model.Dock Dock
        {
            set { dock = value; }
            get { return dock; }
        }

        /// <summary>
        /// Chooses one of four looks, and only the first locked dock gets the unlock button. With 4
        /// docks of which 2 are locked, 4 - (2 - 1) = 3, so dock 3 shows the button and dock 4 gets
        /// the standby look. The locked count reads the dock of every entry in
        /// RepairMaker.repairDockList, so those docks need their data already.
        /// </summary>
        public void Setup(Model.Dock dock)
        {
            this.dock = dock;
            if (dock != null)
            {
                requireEmeraldCount = dock.speed_repair_emerald_cost;
                var lockedDockCount = SingletonMonoBehaviour<RepairMaker>.Instance.repairDockList.Values.Where((v, i) =>
                {
                    var b = true;
                    return v.dock.locked == b;
                }).Count();
                var totalDockCount = SingletonMonoBehaviour<RepairMaker>.Instance.repairDockList.Values.Count();
                if (dock.unlock_cost != null)
                {
                    requireItemCount = dock.unlock_cost.quantity;
                }
                if (dock.locked && totalDockCount - (lockedDockCount - 1) == dockSequence)
                {
                    MakeLockedDock();
                }
                else if (dock.finish_time > 0 && DeckManager.userWeapons.ContainsKey(dock.user_weapon_id))
                {
                    weapon = DeckManager.userWeapons[dock.user_weapon_id];
                    MakeDockInWeapon(weapon);
                }
                else if (dock.locked != true)
                {
                    MakeEmptyDock();
                }
                else
                {
                    MakeStandbyEmptyDock();
                }
            }
        }

        /// <summary>
        /// Makes the same choice as Setup one frame later, and runs after a normal repair starts.
        /// Unlike Setup, it builds the weapon look only when the dock is not already marked as
        /// repairing, and then marks it.
        /// </summary>
        public IEnumerator SetupRepair(Model.Dock _dock)
        {
            yield return null;
            dock = _dock;
            if (dock != null)
            {
                requireEmeraldCount = dock.speed_repair_emerald_cost;
                var lockedDockCount = SingletonMonoBehaviour<RepairMaker>.Instance.repairDockList.Values.Where((v, i) =>
                {
                    var b = true;
                    return v.dock.locked == b;
                }).Count();
                var totalDockCount = SingletonMonoBehaviour<RepairMaker>.Instance.repairDockList.Values.Count();
                if (dock.unlock_cost != null)
                {
                    requireItemCount = dock.unlock_cost.quantity;
                }
                if (dock.locked && totalDockCount - (lockedDockCount - 1) == dockSequence)
                {
                    MakeLockedDock();
                }
                else if (dock.finish_time > 0 && DeckManager.userWeapons.ContainsKey(dock.user_weapon_id))
                {
                    weapon = DeckManager.userWeapons[dock.user_weapon_id];
                    if (isRepair != true)
                    {
                        isRepair = true;
                        MakeDockInWeapon(weapon);
                    }
                }
                else if (dock.locked != true)
                {
                    MakeEmptyDock();
                }
                else
                {
                    MakeStandbyEmptyDock();
                }
            }
        }

        /// <summary>
        /// Look for a locked dock that is not next to unlock: no weapon and no empty icon, with the
        /// mask on, yet the collider stays enabled.
        /// </summary>
        private void MakeStandbyEmptyDock()
        {
            hpObject.SetActive(false);
            isRepair = false;
            speedRepairButton.SetActive(false);
            timeLabel.text = string.Empty;
            faceTexture.mainTexture = null;
            karte.gameObject.SetActive(false);
            emptyIcon.SetActive(false);
            boxCollider.enabled = true;
            mask.SetActive(true);
        }

        /// <summary>
        /// Countdown clock for UpdateTime: timer gathers frame time, and a second passes when it
        /// reaches limit. It starts at 0.25, so the first tick comes 0.75 s after counting begins;
        /// later ticks are 1 s apart.
        /// </summary>
        private float timer = interval;
        private float limit = 1f;
        private static float interval = 0.25f;

        /// <summary>
        /// Shows the weapon in the dock. The face stays hidden until SetFaceTexture finds it, and
        /// the remaining-time text is set later by UpdateTime, not here.
        /// </summary>
        private void MakeDockInWeapon(ClientWeapon weapon)
        {
            faceTexture.gameObject.SetActive(false);
            setFaceTexture = SetFaceTexture(weapon.userWeapon);
            weaponName.text = weapon.userWeapon.weapon.name;
            rarityLabel.sprite2D = IconAtlas.RarityIcon(weapon.userWeapon.weapon.rarity_code);
            rarityLabel.MakePixelPerfect();
            repairStatus.spriteName = weapon.DamageStatusLabel;
            boxCollider.enabled = true;
            hpGauge.fillAmount = weapon.HpRate;
            hpObject.SetActive(true);
            speedRepairButton.SetActive(true);
            karte.gameObject.SetActive(true);
            var comp = speedRepairButton.GetComponent<RepairSpeedConfirmButton>();
            comp.SetupDock(this);
            emptyIcon.SetActive(false);
        }

        /// <summary>
        /// Pending face-texture poll. Update advances it by hand with MoveNext instead of
        /// StartCoroutine and clears it when it ends; a new MakeDockInWeapon replaces any poll
        /// still pending.
        /// </summary>
        private IEnumerator setFaceTexture;

        /// <summary>
        /// Asks the face cache once per step, passing the weapon's broken state, until a texture
        /// comes back, then shows and resizes it.
        /// </summary>
        private IEnumerator SetFaceTexture(UserWeapon userWeapon)
        {
            while (true)
            {
                faceTexture.mainTexture = Nordatro.Cache.GirlsFace.Fetch(userWeapon.weapon_id, userWeapon.IsBreak());
                if (faceTexture.mainTexture != null)
                {
                    faceTexture.gameObject.SetActive(true);
                    faceTexture.MakePixelPerfect();
                    break;
                }

                yield return null;
            }
        }

        /// <summary>
        /// Free unlocked dock: clears the weapon widgets and shows the empty icon; the collider
        /// stays off while the curtain plays.
        /// </summary>
        private void MakeEmptyDock()
        {
            hpObject.SetActive(false);
            isRepair = false;
            speedRepairButton.SetActive(false);
            timeLabel.text = string.Empty;
            faceTexture.mainTexture = null;
            karte.gameObject.SetActive(false);
            emptyIcon.SetActive(true);
            boxCollider.enabled = !isCurtain;
            frame.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shows the unlock object and makes the slot unclickable, frameless and unmasked.
        /// </summary>
        public void MakeLockedDock()
        {
            dockOpenObject.SetActive(true);
            emptyIcon.SetActive(false);
            boxCollider.enabled = false;
            frame.gameObject.SetActive(false);
            mask.SetActive(false);
        }

        /// <summary>
        /// Runs when the countdown reaches zero. It empties the slot, closes the confirm and zeroes
        /// the dock times. Then, if RepairMaker.docks has this sequence and its weapon is known, it
        /// sets that weapon's HP to max and clears its dock flags and table entry, all locally.
        /// </summary>
        private void FinishRepair()
        {
            MakeEmptyDock();
            SpeedRepairCancel();
            dock.time_left = 0;
            dock.finish_time = 0;

            if (SingletonMonoBehaviour<RepairMaker>.Instance.docks.ContainsKey(dockSequence))
            {
                var weaponId = SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockSequence].user_weapon_id;
                if (DeckManager.userWeapons.ContainsKey(weaponId))
                {
                    DeckManager.userWeapons[weaponId].userWeapon.hp = DeckManager.userWeapons[weaponId].userWeapon.max_hp;
                    DeckManager.userWeapons[weaponId].userWeapon.in_dock = false;
                    DeckManager.userWeapons[weaponId].isRepair = false;
                    SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockSequence].user_weapon_id = 0;
                    SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockSequence].finish_time = 0;
                    SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockSequence].time_left = 0;
                }
            }
        }

        /// <summary>
        /// Reacts only in the Top state and never during the curtain. The dock sequence is recorded
        /// first; a repairing dock then only stores its weapon id, while a free dock moves the
        /// scene to Make.
        /// </summary>
        private void OnClick()
        {
            if (SingletonMonoBehaviour<RepairSceneManager>.Instance.CurrentStateName == "Top" && !isCurtain)
            {
                SingletonMonoBehaviour<RepairMaker>.Instance.dockSequence = dockSequence;
                if (isRepair)
                {
                    SingletonMonoBehaviour<RepairMaker>.Instance.weaponId = weapon.userWeapon.weapon_id;
                }
                else
                {
                    SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.Make);
                }
            }
        }

        /// <summary>
        /// The face poll advances in any scene state; the countdown runs only in Top.
        /// </summary>
        private void Update()
        {
            if (setFaceTexture != null)
            {
                if (!setFaceTexture.MoveNext())
                {
                    setFaceTexture = null;
                }
            }
            if (SingletonMonoBehaviour<RepairSceneManager>.Instance.CurrentStateName == "Top")
            {
                UpdateTime();
            }
        }

        private void SetTime()
        {
            // time_left is in seconds, and every call also marks the dock as repairing.
            ts = new TimeSpan(0, 0, dock.time_left);
            timeLabel.text = ts.ToStringView();
            isRepair = true;
        }

        /// <summary>
        /// Counts down only for docks with dockSequence &gt; 0 and a running repair (finish_time
        /// &gt; 0). Between ticks the label is redrawn with the same value each frame; once
        /// time_left is 0, the repair is finished at once.
        /// </summary>
        private void UpdateTime()
        {
            if (dock != null)
            {
                if (dockSequence > 0)
                {
                    if (dock.finish_time > 0)
                    {
                        timer += Time.deltaTime;
                        if (dock.time_left > 0)
                        {
                            if (timer >= limit)
                            {
                                dock.time_left--;
                                SetTime();
                                timer = 0;
                            }
                            else
                            {
                                SetTime();
                            }
                        }
                        else
                        {
                            isRepair = false;
                            FinishRepair();
                        }
                    }
                }
            }
        }

        private void SpeedRepairCancel()
        {
            SingletonMonoBehaviour<RepairMaker>.Instance.ConfirmEnable(false);
        }

        public void UnlockDock()
        {
            dockOpenObject.SetActive(false);
            MakeEmptyDock();
        }

        /// <summary>
        /// Slides the curtain's right anchor from -560 to 0 over 0.4 s, then runs callback. After a
        /// 0.1 s delay it slides the anchor back to -560 over 0.3 s and hides the curtain.
        /// isCurtain stays true for the whole sequence, so OnClick ignores the dock until the
        /// second tween completes.
        /// </summary>
        public void CurtainOpen(Action callback)
        {
            isCurtain = true;
            var curtainMaxValue = -560;
            curtain.rightAnchor.absolute = curtainMaxValue;
            curtain.gameObject.SetActive(true);
            var descr1 = LeanTween.value(gameObject, v =>
            {
                // LeanTween passes floats, so the anchor takes the truncated int value.
                curtain.rightAnchor.absolute = (int)v;
            }, curtainMaxValue, 0, 0.4f);
            descr1.animationCurve = curtainCurve;
            descr1.onComplete = () =>
            {
                callback.Invoke();
                var descr2 = LeanTween.value(gameObject, v =>
                {
                    curtain.rightAnchor.absolute = (int)v;
                }, 0, curtainMaxValue, 0.3f);
                descr2.delay = 0.1f;
                descr2.animationCurve = curtainCurve;
                descr2.onComplete = () =>
                {
                    curtain.gameObject.SetActive(false);
                    isCurtain = false;
                };
            };
        }
    }
}
