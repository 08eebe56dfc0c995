/*
 * A reusable list cell that shows one weapon's stats, status icons and face image, and handles
 * taps in the item-use weapon list and the party weapon list. UpdateItem picks a weapon by index
 * from whichever scene is in a matching state and stores the Setup iterator in load. Update then
 * steps that iterator once per frame, so the face texture can be polled until it arrives. Setup
 * sets _weapon, which the icon helpers, OnLongTap and Click all read. In the party list with
 * removal on, index 0 is a remove row with _weapon null, and Click then empties the selected deck
 * slot instead of assigning a weapon.
 */
using UnityEngine;
using System.Collections;
using ItemEngine;
using Model;
using Nordatro;
using System.Collections.Generic;
using Global;
using Global.UI;
using DG.Tweening;
using PartyEngine;
using EventEngine;
using Nordatro.UI;
using Nordatro.Cache;

namespace Menu
{
	/// <summary>
	/// 魔剣の装備っぽいやつ
	/// </summary>
	public class WeaponParts : MonoBehaviour, Nordatro.IReuseItem
	{
		[SerializeField]
		private GameObject rootObject;
		[SerializeField]
		private GameObject removeRoot;
		/// <summary>
		/// 魔剣の画像
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.RawImage faceImage;
		[SerializeField]
		private UnityEngine.UI.Text weaponName;
		[SerializeField]
		private UnityEngine.UI.Image rarityIcon;
		[SerializeField]
		private UIDragScrollView dragView;
		/// <summary>
		/// 魔剣の状態を表すアイコン
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Image weaponStatus;
		/// <summary>
		/// 使用できないことを表すマスク
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Image mask;
		/// <summary>
		/// 押すとボタンのボタンアクション
		/// </summary>
		[SerializeField]
		private ButtonEvent button;
		/// <summary>
		/// 長押し状態のビュー
		/// </summary>
		[SerializeField]
		private LongTapEvent longTap;

		/// <summary>
		/// 極醒値
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Text mature;
		/// <summary>
		/// HPの数値
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Text hp;
		/// <summary>
		/// HPの数値の分母
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Text maxHp;
		/// <summary>
		/// レベル
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Text level;
		/// <summary>
		/// レベルの最大値
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Text maxLevel;
		/// <summary>
		/// ライフポイントの数値
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Text lp;
		/// <summary>
		/// ライフポイントの数値の分母
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Text maxLp;
		/// <summary>
		/// 攻撃力のランク
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Image attackRank;
		/// <summary>
		/// 防御力のランク
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Image defenseRank;
		/// <summary>
		/// 破損した紋章のエフェクト
		/// </summary>
		[SerializeField]
		private GameObject damagedObject;
		/// <summary>
		/// ライフポイントのアイコン
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Image lpIcon;
		/// <summary>
		/// 心臓のアイコン
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Image heartIcon;
		/// <summary>
		/// MP空のアイコン
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Image mpEmptyIcon;
		/// <summary>
		/// HPのアイコン
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Image hpIcon;
		/// <summary>
		/// HPゲージ
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Image hpGauge;
		[SerializeField]
		private UnityEngine.UI.Image partyIcon;

		[SerializeField]
		private UnityEngine.UI.Image assistantMark;
		/// <summary>
		/// お気に入りアイコン
		/// </summary>
		[SerializeField]
		private UnityEngine.UI.Image favoriteIcon;

		/// <summary>
		/// ロード画面
		/// </summary>
		[SerializeField, Space(5)]
		private GameObject loading;

		[SerializeField, Space(5)]
		private Sprite lostSprite;
		[SerializeField]
		private Sprite emptySprite;
		[SerializeField]
		private Sprite missionSprite;
		[SerializeField]
		private Sprite repairSprite;

		[SerializeField, Space(5)]
		private Sprite lpWarning;
		[SerializeField]
		private Sprite lpDanger;

		[SerializeField, Space(5)]
		private Sprite heart;
		[SerializeField]
		private Sprite burningHeart;
		[SerializeField]
		private Sprite emptyHeart;

		[SerializeField, Space(5)]
		private Sprite hpWarning;
		[SerializeField]
		private Sprite hpDanger;

		[SerializeField, Space(5)]
		private Sprite[] mainPartyIcons;

		[SerializeField]
		private Sprite[] subPartyIcons;

		/// <summary>
		/// The weapon bound by Setup; UpdateItem sets it to null for the party remove row, and
		/// Click reads null as a remove request.
		/// </summary>
		private ClientWeapon _weapon;

		/// <summary>
		/// Setup's iterator, stepped by hand in Update; no code inside Setup runs until its first
		/// MoveNext, so the cell stays hidden until the next frame.
		/// </summary>
		private IEnumerator load;
		private int number;

		/// <summary>
		/// Advances the pending Setup by one step per frame and drops it once finished.
		/// </summary>
		void Update()
		{
			if (load == null) {
				return;
			}
			// MoveNext runs Setup up to its next yield; it returns false after the texture has
			// loaded and the loading indicator is hidden.
			if (!load.MoveNext ()) {
				load = null;
			}
		}

		public int Number
		{
			get {
				return this.number;
			}
			set {
				number = value;
			}
		}

		/// <summary>
		/// count is the row index; both roots are hidden first so a reused cell shows nothing stale
		/// until Setup or SetupRemove shows one of them. Assigning a new iterator to load replaces
		/// any wait still running for the previous weapon.
		/// </summary>
		public void UpdateItem (int count)
		{
			rootObject.SetActive (false);
			removeRoot.SetActive (false);
			this.number = count;

			// In the item scene, both list states map the row index straight onto WeaponList.
			SingletonMonoBehaviour<ItemScene>.TryAction (item => {
				if (item.CurrentStateName == "WeaponList" ||
				    item.CurrentStateName == "WeaponLoad") {
					ClientWeapon weapon = item.WeaponUi.WeaponList [count];

					load = Setup (weapon);
				}
			});
			SingletonMonoBehaviour<PartyScene>.TryAction (party => {
				if (party.CurrentStateName == "WeaponList") {
					// With removal on, row 0 is the remove entry and every later row is shifted by
					// one; count 3 shows WeaponList[2].
					if(party.WeaponUI.IsRemove) {
						if(count > 0){
							ClientWeapon weapon = party.WeaponUI.WeaponList [count - 1];
							load = Setup (weapon);
						}else {
							// _weapon is cleared here because no Setup runs for this row.
							_weapon = null;
							SetupRemove();
						}
					}else {
						ClientWeapon weapon = party.WeaponUI.WeaponList [count];
						
						load = Setup (weapon);
					}
				}
			});
		}

		private void SetupRemove() {
			removeRoot.SetActive (true);
		}

		private IEnumerator Setup(ClientWeapon weapon)
		{
			_weapon = weapon;
			rootObject.SetActive (true);
			// In the item scene, the mask depends on the selected item's type, and an
			// item-unusable weapon is masked afterwards whatever the type gave.
			SingletonMonoBehaviour<ItemScene>.TryAction (item => {
				if (item.CurrentStateName == "WeaponList" ||
				    item.CurrentStateName == "WeaponLoad") {
					// The per-item checks only matter while the weapon is still item-usable,
					// because the SetMask after the switch masks an unusable weapon regardless. Each
					// check masks a weapon already at its cap, such as mature 10 with max_mature 10.
					switch (item.WeaponUi.SelectedItem.item.type) {
					case "Item::LimitBreak":
						bool a = weapon.userWeapon.max_mature > weapon.userWeapon.mature;
						SetMask (!a);
						break;
					case "Item::ArtsLevelUp":
						bool b = weapon.userWeapon.max_weapon_arts_level > weapon.userWeapon.weapon_arts_level;
						SetMask (!b);
						break;
					case "Item::LevelUp":
						bool c = weapon.userWeapon.max_level > weapon.userWeapon.level;
						SetMask (!c);
						break;
					default:
						SetMask (false);
						break;
					}
					if (!_weapon.userWeapon.weapon.item_usable) {
						SetMask (true);
					}
				}
			});
			// The party list never masks; SetWeaponStatus below can still block the button.
			SingletonMonoBehaviour<PartyScene>.TryAction (party => {
				if (party.CurrentStateName == "WeaponList") {
					SetMask(false);
				}
			});

			// N0 formats with group separators and no decimals, so 12345 shows as 12,345 under a
			// comma-grouping culture.
			mature.text = weapon.userWeapon.mature.ToString("N0");
			hp.text = weapon.userWeapon.hp.ToString("N0");
			maxHp.text = weapon.MaxHpString;
			level.text = weapon.userWeapon.level.ToString("N0");
			maxLevel.text = weapon.MaxLvString;
			lp.text = weapon.userWeapon.lp.ToString("N0");
			maxLp.text = weapon.MaxLpString;
			hpGauge.fillAmount = weapon.HpRate;
			// Rank sprites can differ in size, so SetNativeSize follows each swap.
			attackRank.sprite = Nordatro.UI.IconAtlas.ParameterRank (weapon.userWeapon.attack_rank);
			attackRank.SetNativeSize ();
			defenseRank.sprite = Nordatro.UI.IconAtlas.ParameterRank (weapon.userWeapon.defense_rank);
			defenseRank.SetNativeSize ();
			assistantMark.gameObject.SetActive (_weapon.userWeapon.weapon_id == GameData.AssistantWeaponId);
			favoriteIcon.gameObject.SetActive (_weapon.userWeapon.favorite);
			// Shown whenever MP is not full; a rate of 0.5 shows it, and 1.0 hides it.
			mpEmptyIcon.enabled = _weapon.MpRate < 1.0f;

			// SetWeaponStatus calls SetTaboo after SetMask did, so its value is the one left on
			// the button.
			SetWeaponStatus();

			SetDamagedEffect();
			SetHpIcon();
			SetLpIcon();
			SetHeartIcon();

			SetPartyIcon();

			// The face stays hidden until a texture is present, so the previous weapon's image is
			// not shown.
			faceImage.enabled = false;
			weaponName.text = weapon.userWeapon.weapon.name;
			// Fetch can return null while the texture is still loading; the loop below retries
			// once per frame.
			faceImage.texture = GirlsFace.Fetch (weapon.userWeapon.weapon_id, weapon.userWeapon.IsBreak());
			rarityIcon.sprite = Nordatro.UI.IconAtlas.RarityIcon (weapon.userWeapon.weapon.rarity_code);
			rarityIcon.SetNativeSize ();

			/* ロード文字表示 */
			loading.SetActive (true);
			while (faceImage.texture == null) {
				// テクスチャが読み込まれるまで待つ.
				yield return null;
				faceImage.texture = GirlsFace.Fetch (weapon.userWeapon.weapon_id, weapon.userWeapon.IsBreak());
			}
			faceImage.enabled = true;
			faceImage.SetNativeSize ();
			/* ロード文字停止 */
			loading.SetActive (false);
		}

		/// <summary>
		/// Sequence 0 means the weapon is in no deck. Sequence 1 uses mainPartyIcons[0], and any
		/// other sequence n uses subPartyIcons[n-1], so sequence 3 reads subPartyIcons[2].
		/// </summary>
		private void SetPartyIcon() {
			int sequence = _weapon.userWeapon.user_deck_sequence;
			switch (_weapon.userWeapon.user_deck_sequence) {
				case 0:
					partyIcon.gameObject.SetActive (false);
					break;
				case 1:
					partyIcon.sprite = mainPartyIcons[sequence - 1];
					partyIcon.SetNativeSize ();
					partyIcon.gameObject.SetActive (true);
					break;
				default:
					partyIcon.sprite = subPartyIcons[sequence - 1];
					partyIcon.SetNativeSize ();
					partyIcon.gameObject.SetActive (true);
					break;
			}
		}

		/// <summary>
		/// Masks the cell and blocks or frees the button together.
		/// </summary>
		private void SetMask(bool enable) {
			mask.enabled = enable;
			button.SetTaboo (enable);
		}

		/// <summary>
		/// The first matching state wins, in the order dock, lost, break, hunt, so a weapon that is
		/// both lost and hunting shows the lost sprite. Any shown state blocks the button; none
		/// hides the icon and frees the button.
		/// </summary>
		private void SetWeaponStatus() {
			weaponStatus.enabled = true;

			if (_weapon.userWeapon.in_dock) {
				button.SetTaboo (true);
				weaponStatus.sprite = repairSprite;
			} else if (_weapon.IsLost) {
				button.SetTaboo (true);
				weaponStatus.sprite = lostSprite;
			} else if (_weapon.IsBreak) {
				button.SetTaboo (true);
				weaponStatus.sprite = emptySprite;
			} else if (_weapon.IsHunt) {
				button.SetTaboo (true);
				weaponStatus.sprite = missionSprite;
			} else {
				button.SetTaboo (false);
				weaponStatus.enabled = false;
			}
			
			weaponStatus.SetNativeSize ();
		}

		/// <summary>
		/// Danger is checked before warning, so danger wins when both are true; with neither, the
		/// icon is hidden.
		/// </summary>
		private void SetLpIcon() {
			lpIcon.enabled = true;

			if (_weapon.LpDanger) {
				lpIcon.sprite = lpDanger;
			} else if (_weapon.LpWarning) {
				lpIcon.sprite = lpWarning;
			} else {
				lpIcon.enabled = false;
			}
			
			lpIcon.SetNativeSize ();
		}

		/// <summary>
		/// A burning heart takes precedence over a plain heart, and the empty sprite is the
		/// fallback.
		/// </summary>
		private void SetHeartIcon() {
			if (_weapon.userWeapon.burning_heart) {
				heartIcon.sprite = burningHeart;
			} else if (_weapon.userWeapon.heart) {
				heartIcon.sprite = heart;
			} else {
				heartIcon.sprite = emptyHeart;
			}
			
			heartIcon.SetNativeSize ();
		}

		/// <summary>
		/// Same precedence as the LP icon: danger, then warning, else hidden.
		/// </summary>
		private void SetHpIcon() {
			hpIcon.enabled = true;

			if (_weapon.HpDanger) {
				hpIcon.sprite = hpDanger;
			} else if (_weapon.HpWarning) {
				hpIcon.sprite = hpWarning;
			} else {
				hpIcon.enabled = false;
			}
			
			hpIcon.SetNativeSize ();
		}

		/// <summary>
		/// Warning is checked first and gives 2 pulses, 0.4 apart, over 1.7. Danger gives 3 pulses
		/// over 1.0 and is reached only when the warning branch fails, for example a lost weapon in
		/// danger. Repair suppresses both. The effect's fields are set before the object is
		/// activated.
		/// </summary>
		private void SetDamagedEffect() {
			if (_weapon.HpWarning && !_weapon.IsLost && !_weapon.isRepair) {
				DamagedEffect effect = damagedObject.GetComponent<DamagedEffect>();
				
				effect.effectCount = 2;
				effect.effectSpan = 0.4f;
				effect.totalSpan = 1.7f;
				damagedObject.SetActive(true);
				
			} else if (_weapon.HpDanger && !_weapon.isRepair) {
				DamagedEffect effect = damagedObject.GetComponent<DamagedEffect>();
				
				effect.effectCount = 3;
				effect.effectSpan = 0.4f;
				effect.totalSpan = 1f;
				
				damagedObject.SetActive(true);
				
			} else {
				damagedObject.SetActive(false);
			}
		}

		/// <summary>
		/// Passes drags on this cell to the owning scroll view.
		/// </summary>
		public void SetScroll(UIScrollView scrollView){
			dragView.scrollView = scrollView;
		}

		/// <summary>
		/// Opens the status view for the bound weapon.
		/// </summary>
		public void OnLongTap() {
			WeaponStatus.StatusManager.Show (_weapon.userWeapon);
		}

		public void Click()
		{
			SingletonMonoBehaviour<ItemScene>.TryAction (item => {
				if (item.CurrentStateName == "WeaponList") {
					// An unusable weapon gets a dialog using the scene's message, or the built-in
					// text when that is empty; closing it hides the loading overlay.
					if (!_weapon.userWeapon.weapon.item_usable) {
						string message = string.IsNullOrEmpty (item.NotUsableErrorMessage) ? "この魔剣には使用できません。" : item.NotUsableErrorMessage;
						SingletonMonoBehaviour<SceneFront>.TryAction ((manager) =>{
							manager.ShowConfirm(message, () =>{
								SceneFront.TryShowLoading(false, true);
							});
						});
					}else {
						// A usable weapon becomes the selection, and the item confirmation opens.
						item.WeaponUi.SelectedWeapon = _weapon;
						item.GeneralUi.ConfirmEnable(true);
						item.GeneralUi.Confirm.Setup();
					}
				}
			});
			SingletonMonoBehaviour<PartyScene>.TryAction(party => {
				if (party.CurrentStateName == "WeaponList") {
					// Loading is shown at once; each branch below hides it, either in the server
					// callback or when a dialog closes.
					SceneFront.TryShowLoading(true, true);

					// Remove row: clears the selected slot's weapon and job, rebuilds the deck,
					// clears both selections, then sends all decks.
					if (_weapon == null) {
						DeckCache cache = new DeckCache();
						PartyPair pair = PartyScene.Instance.PartySelectPair;
						PositionKey tmpKey = pair.Position;
						cache.RemoveDeckWeapon(pair.Weapon, pair.Position.deckSequence, pair.Position.position);
						cache.RemoveDeckJob(pair.Job, pair.Position.deckSequence);
						cache.RebuildDeck(pair.Position);
						PartyScene.Instance.WeaponUI.SelectedWeapon = null;
						PartyScene.Instance.SoulListUI.SelectedSoul = null;

						ApiCall.UpdateUserDecks(PartyScene.Instance.DeckConvertAll(),
						                        v => {
							// Refreshes the cleared slot and every slot after it in that deck:
							// position 1 refreshes 1–3, and position 3 refreshes only itself.
							switch (tmpKey.position) {
							case 1:
								party.TopUI.GetPartyPair(tmpKey.deckSequence, 1).UpdatePair();
								party.TopUI.GetPartyPair(tmpKey.deckSequence, 2).UpdatePair();
								party.TopUI.GetPartyPair(tmpKey.deckSequence, 3).UpdatePair();
								break;
							case 2:
								party.TopUI.GetPartyPair(tmpKey.deckSequence, 2).UpdatePair();
								party.TopUI.GetPartyPair(tmpKey.deckSequence, 3).UpdatePair();
								break;
							case 3:
								party.TopUI.GetPartyPair(tmpKey.deckSequence, 3).UpdatePair();
								break;
							}
							// PartsList is indexed by deck sequence minus one, so deck 2 is entry
							// 1; the deck's mature comes from slot 1, or 0 if slot 1 is empty.
							PartyParts parts = party.TopUI.PartsList[tmpKey.deckSequence - 1];
							if (party.TopUI.GetPartyPair(tmpKey.deckSequence, 1).Weapon != null) {
								parts.SetMature (party.TopUI.GetPartyPair (tmpKey.deckSequence, 1).Weapon.mature);
							} else {
								parts.SetMature (0);
							}
							SceneFront.TryShowLoading(false, true);
							party.SendEvent(PartyScene.SceneSendKey.Top);
						});
					}else {
						// A hunting weapon cannot be placed; the dialog's close hides the loading
						// overlay.
						if (_weapon.userWeapon.hunting) {
							SingletonMonoBehaviour<SceneFront>.TryAction ((manager) =>{
								manager.ShowConfirm("遠征中は編成出来ません。", () =>{
									SceneFront.TryShowLoading(false, true);
								});
							});
						}else {
							party.WeaponUI.SelectedWeapon = _weapon;
							DeckCache cache = new DeckCache();
							PositionKey key = party.PartySelectPair.Position;
							//魔剣引っこ抜く
							int position = 0;
							int sequence = 0;
							// If the weapon already sits in a deck, its old slot gets the selected
							// slot's current weapon, or is freed. For example, A in deck 1
							// position 2 moved onto B in deck 2 position 1 puts B at deck 1
							// position 2.
							if (_weapon != null && _weapon.userWeapon.user_deck_sequence > 0) {
								UserDeck userDeck = cache.InDeck(_weapon.userWeapon);
								if (userDeck != null) {
									position = userDeck.GetPosition (_weapon.userWeapon);
									sequence = userDeck.sequence;
									if (PartyScene.Instance.PartySelectPair.Weapon != null) {
										cache.SetWeapon (PartyScene.Instance.PartySelectPair.Weapon, userDeck.sequence, position);
									} else {
										cache.SetFreeWeapon (userDeck.sequence, position);
									}
								}
							}
							// Places the weapon in the selected slot after the old slot has been
							// handled.
							cache.SetWeapon(_weapon.userWeapon, key.deckSequence, key.position);
							PartyPair pair = PartyScene.Instance.TopUI.GetPartyPair (key.deckSequence, key.position);
							// For an empty target slot, null entries are removed from the soul
							// list, and the slot's soul is set free in the cache.
							if (pair.IsEmpty) {
								PartyScene.Instance.SoulListUI.SoulList.RemoveAll((ClientJob v)=> v == null);
								cache.SetFreeSoul (key.deckSequence, key.position);
							}
							ApiCall.UpdateUserDecks (
								PartyScene.Instance.DeckConvertAll (), 
										v => {
											// Redraws the target slot, and the weapon's former
											// slot when it came from another deck position.
											pair.UpdatePair ();
											if (position > 0) {
												PartyPair p = PartyScene.Instance.TopUI.GetPartyPair (sequence, position);
												p.UpdatePair ();
											}
											// After filling position 1 or 2, focus moves to the
											// next slot if it is empty; filling position 2 focuses
											// position 3.
											if (key.position == 1 || key.position == 2) {
												PartyPair p = party.TopUI.GetPartyPair (key.deckSequence, key.position + 1);
												if (p.IsEmpty) {
													p.EmptyFocus ();
												}
											}
											// As in the remove branch, the deck's mature is taken from
											// slot 1, or 0 when that slot is empty after the update.
											PartyPair first = party.TopUI.GetPartyPair (key.deckSequence, 1);
											party.TopUI.PartsList[key.deckSequence - 1].SetMature (first.Weapon != null ? first.Weapon.mature : 0);
											// The soul list is reloaded from the cache, which
											// reflects the placement above.
											PartyScene.Instance.SoulListUI.SetClientJob (cache.GetSoulList ());
											SceneFront.TryShowLoading (false, true);
											party.SendEvent (PartyScene.SceneSendKey.Top);
										}
								);
						}
					}
				}
			});
		}
	}
}
