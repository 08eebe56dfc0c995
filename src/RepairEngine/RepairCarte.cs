/*
 * Shows a repair chart card for the chosen weapon and turns the player's choice into a repair
 * request. Setup(RepairConfirmResult) must run first so the time and emerald cost are known.
 * RootEnable(true) then resets the speed option, loads the weapon's face texture from its asset
 * bundle, fills the status widgets and shows the card. The Yes button sends a speed repair, opens
 * the lost-weapon confirm, or sends a normal repair, and every path closes the card and releases
 * the texture. The server callbacks write their results back into the shared RepairMaker docks and
 * DeckManager weapons.
 */
using System.Collections;
using UnityEngine;

namespace RepairEngine
{
    using System;
    using Nordatro;
    using Nordatro.UI;
    using AssetLoad;
    using Menu;
    using Model;

    public class RepairCarte : MonoBehaviour
    {
        /// <summary>
        /// Whole card; it is hidden on close and shown only after the Setup() coroutine has filled
        /// it.
        /// </summary>
        [SerializeField] private GameObject rootObject;

        [SerializeField] private UI2DSprite rarity;
        [SerializeField] private UILabel weaponName;
        [SerializeField] private UILabel currentLevel;
        [SerializeField] private UILabel maxLevel;
        [SerializeField] private UI2DSprite heart;
        [SerializeField] private UILabel karma;
        [SerializeField] private UI2DSprite hpGauge;
        [SerializeField] private UILabel maxHp;
        [SerializeField] private UILabel currentHp;
        [SerializeField] private UI2DSprite attackRank;
        [SerializeField] private UI2DSprite defenseRank;
        [SerializeField] private UILabel maxLp;
        [SerializeField] private UILabel currentLp;
        [SerializeField] private UILabel timeLabel;
        [SerializeField] private UITexture faceTexture;
        [SerializeField] private UI2DSprite checkNo;
        [SerializeField] private UI2DSprite speedNo;
        [SerializeField] private UI2DSprite checkYes;
        [SerializeField] private UI2DSprite speedYes;
        [SerializeField] private UILabel emeraldCount;

        /// <summary>
        /// No/Yes sprite pairs for the speed option; OnSpeedEnable swaps enabled and disabled looks
        /// so exactly one option reads as chosen.
        /// </summary>
        [SerializeField, Space(10)] private Sprite noEnable;
        [SerializeField] private Sprite noDisable;
        [SerializeField] private Sprite yesEnable;
        [SerializeField] private Sprite yesDisable;

        /// <summary>
        /// Heart sprites picked by SetupHeartSprite; the burning heart wins over the normal one.
        /// </summary>
        [SerializeField, Space(10)] private Sprite burningHeart;
        [SerializeField] private Sprite normalHeart;
        [SerializeField] private Sprite emptyHeart;

        private ClientWeapon _weapon;
        private Texture2D _texture;
        /// <summary>
        /// Server quote for this repair; OnSpeedEnable and OnYesButton read its repair_time and
        /// speed_repair_emerald_cost, so it must be set before either runs.
        /// </summary>
        private RepairConfirmResult _result;

        /// <summary>
        /// Stores the quote and shows the normal duration and the speed cost. repair_time is taken
        /// as seconds, so 3725 becomes a TimeSpan of 1 h 2 min 5 s before it is formatted.
        /// </summary>
        public void Setup(RepairConfirmResult result)
        {
            _result = result;
            var ts = new TimeSpan(0, 0, result.repair_time);
            timeLabel.text = ts.ToStringView();
            emeraldCount.text = result.speed_repair_emerald_cost.ToString();
        }

        /// <summary>
        /// Showing first turns the speed option off through OnSpeedEnable(false), which reads
        /// _result, and then fills the card asynchronously. rootObject is activated only at the end
        /// of that coroutine, so the card never appears half filled. Hiding is immediate and does
        /// not release the texture.
        /// </summary>
        public void RootEnable(bool value)
        {
            if (value)
            {
                OnSpeedEnable(!value);
                StartCoroutine(Setup());
            }
            else
            {
                rootObject.SetActive(value);
            }
        }

        /// <summary>
        /// Fills the card only while the scene is in the WeaponSelect state and the selected user
        /// weapon id is in DeckManager.userWeapons; otherwise the coroutine ends without showing
        /// the card.
        /// </summary>
        private IEnumerator Setup()
        {
            if (SingletonMonoBehaviour<RepairSceneManager>.Instance.CurrentStateName == "WeaponSelect" && DeckManager.userWeapons.ContainsKey(SingletonMonoBehaviour<RepairMaker>.Instance.userWeaponId))
            {
                _weapon = DeckManager.userWeapons[SingletonMonoBehaviour<RepairMaker>.Instance.userWeaponId];
                // The texture load must finish before SetupStatus, which assigns _texture to the
                // face widget.
                yield return StartCoroutine(LoadTexture());
                SetupStatus();
                rootObject.SetActive(true);
            }
        }

        /// <summary>
        /// Loads the face picture from the weapon's asset bundle; the using block disposes the
        /// bundle wrapper once the texture is taken. With no weapon, _texture keeps its earlier
        /// value.
        /// </summary>
        private IEnumerator LoadTexture()
        {
            if (_weapon != null)
            {
                using (var parts = new AssetLoad.WeaponParts(_weapon.userWeapon.weapon_id))
                {
                    yield return StartCoroutine(parts.LoadBundle());
                    // A weapon at warning or danger HP gets the damaged picture; any other weapon
                    // gets the standing one.
                    _texture = _weapon.HpWarning || _weapon.HpDanger
                        ? parts.LoadTexture("damage_s1")
                        : parts.LoadTexture("stand_s1");
                }
            }
        }

        /// <summary>
        /// Copies the weapon's state into the widgets. The N0 format adds group separators and
        /// drops decimals, so an HP of 12345 shows as 12,345 in a culture that groups by thousands.
        /// </summary>
        private void SetupStatus()
        {
            rarity.sprite2D = IconAtlas.RarityIcon(_weapon.userWeapon.weapon.rarity_code);
            weaponName.text = _weapon.userWeapon.weapon.name;
            karma.text = _weapon.userWeapon.mature.ToString("N0");
            hpGauge.fillAmount = _weapon.HpRate;
            currentHp.text = _weapon.userWeapon.hp.ToString("N0");
            maxHp.text = _weapon.MaxHpString;
            currentLp.text = _weapon.userWeapon.lp.ToString("N0");
            maxLp.text = _weapon.MaxLpString;
            currentLevel.text = _weapon.userWeapon.level.ToString("N0");
            maxLevel.text = _weapon.MaxLvString;
            attackRank.sprite2D = IconAtlas.ParameterRank(_weapon.userWeapon.attack_rank);
            defenseRank.sprite2D = IconAtlas.ParameterRank(_weapon.userWeapon.defense_rank);
            faceTexture.mainTexture = _texture;
            SetupHeartSprite(heart);
            // Resizing must come after the sprite assignments above so the widgets match the new
            // sprites.
            attackRank.MakePixelPerfect();
            defenseRank.MakePixelPerfect();
            rarity.MakePixelPerfect();
        }

        /// <summary>
        /// Checks burning_heart first, so a weapon with both flags shows the burning heart, placed
        /// at local y 89. The normal and empty hearts sit at y 78, and x and z are kept.
        /// </summary>
        private void SetupHeartSprite(UI2DSprite sprite)
        {
            if (_weapon.userWeapon.burning_heart)
            {
                sprite.sprite2D = burningHeart;
                sprite.transform.localPosition =
                    new Vector3(sprite.transform.localPosition.x, 89, sprite.transform.localPosition.z);
            }
            else if (_weapon.userWeapon.heart)
            {
                sprite.sprite2D = normalHeart;
                sprite.transform.localPosition =
                    new Vector3(sprite.transform.localPosition.x, 78, sprite.transform.localPosition.z);
            }
            else
            {
                sprite.sprite2D = emptyHeart;
                sprite.transform.localPosition =
                    new Vector3(sprite.transform.localPosition.x, 78, sprite.transform.localPosition.z);
            }

            sprite.MakePixelPerfect();
        }

        /// <summary>
        /// Turning speed on changes nothing unless the player's emerald covers the cost. In that
        /// case Yes is ticked, the time reads 00:00:00 and the cost is shown. Turning speed off
        /// always restores the normal duration, shows a cost of 0 and ticks No.
        /// </summary>
        public void OnSpeedEnable(bool value)
        {
            if (value)
            {
                if (UserManager.emerald >= _result.speed_repair_emerald_cost)
                {
                    emeraldCount.text = _result.speed_repair_emerald_cost.ToString();
                    checkNo.gameObject.SetActive(!value);
                    speedNo.sprite2D = noDisable;
                    speedNo.MakePixelPerfect();
                    checkYes.gameObject.SetActive(value);
                    speedYes.sprite2D = yesEnable;
                    speedYes.MakePixelPerfect();
                    timeLabel.text = "00:00:00";
                }
            }
            else
            {
                var ts = new TimeSpan(0, 0, _result.repair_time);
                timeLabel.text = ts.ToStringView();
                emeraldCount.text = "0";
                checkNo.gameObject.SetActive(!value);
                speedNo.sprite2D = noEnable;
                speedNo.MakePixelPerfect();
                checkYes.gameObject.SetActive(value);
                speedYes.sprite2D = yesDisable;
                speedYes.MakePixelPerfect();
            }
        }

        /// <summary>
        /// The request type depends on whether the Yes tick is active, not on a stored flag. In
        /// every branch the card is cleaned and hidden at the end, so the API callbacks take their
        /// ids from the server result rather than from _weapon.
        /// </summary>
        public void OnYesButton()
        {
            // Speed repair: the emerald check runs again here, against the balance at the moment
            // the button is pressed.
            if (checkYes.gameObject.activeSelf)
            {
                if (UserManager.emerald >= _result.speed_repair_emerald_cost)
                {
                    SingletonMonoBehaviour<RepairMaker>.Instance.weaponId = _weapon.userWeapon.weapon_id;
                    SingletonMonoBehaviour<RepairMaker>.Instance.userWeaponId = _weapon.userWeapon.id;

                    ApiCall.RepairUserWeapon(
                        _weapon.userWeapon.id,
                        SingletonMonoBehaviour<RepairMaker>.Instance.dockSequence,
                        true,
                        RepairWeapon);
                }
                else
                {
                    SceneFront.TryShowMessage(
                        "エメラルドが足りません",
                        () =>
                        {
                            Clean();
                            rootObject.SetActive(false);
                        });
                }
            }
            else
            {
                // Normal repair: a lost weapon is not sent to the server here; the RepairMaker
                // lost confirm is set up and shown instead.
                if (_weapon.IsLost)
                {
                    SingletonMonoBehaviour<RepairMaker>.Instance.LostConfirmEnable(true);
                    SingletonMonoBehaviour<RepairMaker>.Instance.SetupLostConfirm();
                    SingletonMonoBehaviour<RepairMaker>.Instance.SetupLostOkButton();
                    SceneFront.TryShowLoading(false, true);
                }
                else
                {
                    ApiCall.RepairUserWeapon(
                        _weapon.userWeapon.id,
                        SingletonMonoBehaviour<RepairMaker>.Instance.dockSequence,
                        false,
                        RepairStart);

                    // The chosen weapon's texture load starts alongside the request; RepairStart
                    // runs when the server replies.
                    SingletonMonoBehaviour<RepairMaker>.Instance.LoadTexure(_weapon.userWeapon.id);
                }
            }

            Clean();
            rootObject.SetActive(false);
        }

        /// <summary>
        /// Handles a finished speed repair. It fires the effect setup event and refreshes the
        /// weapon's list entry if RepairMaker lists it. It then stores the returned dock and clears
        /// that dock's weapon id and finish time so the dock reads as free. Finally it marks the
        /// weapon as out of the dock and takes the emerald balance from the server.
        /// </summary>
        private void RepairWeapon(RepairResult result)
        {
            SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.EffectSetup);
           
            var weaponId = result.user_weapon.id;
            var dockNum = result.dock.sequence;

            Nordatro.Notification.Add(result.notification);

            if (SingletonMonoBehaviour<RepairMaker>.Instance.contentsList.ContainsKey(result.user_weapon.id))
            {
                var weaponObj = SingletonMonoBehaviour<RepairMaker>.Instance.contentsList[result.user_weapon.id];
                // A fresh ClientWeapon is built from the server copy, and its master weapon data
                // is attached before the list item redraws.
                var cw = new ClientWeapon(result.user_weapon);
                cw.userWeapon.weapon = MasterData.GetWeapon(cw.userWeapon.weapon_id);
                UpdateWeaponInfo(weaponObj, cw);
            }

            SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockNum] = result.dock;
            DeckManager.userWeapons[weaponId].isRepair = false;
            DeckManager.userWeapons[weaponId].userWeapon.in_dock = false;
            SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockNum].user_weapon_id = 0;
            SingletonMonoBehaviour<RepairMaker>.Instance.docks[dockNum].finish_time = 0;
            UserManager.emerald = result.emerald_amount;
        }

        private void UpdateWeaponInfo(GameObject weaponObject, ClientWeapon cw)
        {
            weaponObject.GetComponent<ListWeapon>().SetupWeapon(cw);
        }

        /// <summary>
        /// Handles a started normal repair. repairDock is fetched now from the current dock
        /// sequence, but the callback reads dockSequence again when the first curtain tween ends.
        /// The dock widgets, the docks table and the weapon's in-dock flags change only then, just
        /// before the scene returns to Top.
        /// </summary>
        private void RepairStart(RepairResult dock)
        {
            var repairDock = SingletonMonoBehaviour<RepairMaker>.Instance.repairDockList[SingletonMonoBehaviour<RepairMaker>.Instance.dockSequence];
            var weaponId = dock.user_weapon.weapon_id;
            var userWeaponId = dock.user_weapon.id;

            Nordatro.Notification.Add(dock.notification);
            Nordatro.WeaponVoice.Play(weaponId, (int)Nordatro.Sound.Voice.WeaponGirl.Hospital, false, 0, null, null);

            Action callback = () =>
            {
                StartCoroutine(repairDock.SetupRepair(dock.dock));
                SingletonMonoBehaviour<RepairMaker>.Instance.docks[SingletonMonoBehaviour<RepairMaker>.Instance.dockSequence] = dock.dock;
                SingletonMonoBehaviour<RepairMaker>.Instance.userWeaponId = userWeaponId;
                SingletonMonoBehaviour<RepairMaker>.Instance.weaponId = weaponId;
                DeckManager.userWeapons[userWeaponId].isRepair = true;
                DeckManager.userWeapons[userWeaponId].userWeapon.in_dock = true;
                SingletonMonoBehaviour<RepairSceneManager>.Instance.SendEvent(RepairSceneManager.SceneSendKey.Top);
            };

            // The scroll camera, object window, receiver and fade texture are turned off before
            // the curtain animation starts.
            SingletonMonoBehaviour<RepairMaker>.Instance.ScrollCameraActive(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.ObjectsWindowTween(false, () => { });
            SingletonMonoBehaviour<RepairMaker>.Instance.ReceiverEnable(false);
            SingletonMonoBehaviour<RepairMaker>.Instance.FadeTextureEnable(false);
            repairDock.CurtainOpen(callback);
            SceneFront.TryShowLoading(false, true);
        }

        /// <summary>
        /// Closing without a repair releases the texture and hides the card.
        /// </summary>
        public void OnNoButton()
        {
            Clean();
            rootObject.SetActive(false);
        }

        /// <summary>
        /// Unloads the face texture if one was loaded and drops the weapon reference; the next
        /// Setup() reloads both.
        /// </summary>
        private void Clean()
        {
            if (_texture != null)
            {
                Unloader.Texture(_texture);
            }

            if (_weapon != null)
            {
                _weapon = null;
            }
        }
    }
}
