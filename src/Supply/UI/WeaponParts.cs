/*
 * Shows one user weapon as an item in a scrolling supply list. Setup copies the weapon's name, MP
 * and rarity into the UI, then sets the heart, LP, HP, lock, selection and result-effect states in
 * that order, because later steps read the active flags that earlier ones set. Update keeps trying
 * to load the face texture and drives the damage and supply animators each frame. OnClick adds or
 * removes the weapon from SupplyManager.Data's supply list and refreshes the deck and menu.
 * OnDisable hides the damage effects for reuse and destroys the supply effect.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Nordatro;
using Nordatro.UI;

namespace Supply.UI
{
	public class WeaponParts : MonoBehaviour
	{
		[SerializeField]
		private Prefab damageEffect;
		[SerializeField]
		private RectTransform effectParent;
		[SerializeField]
		private Text weaponName;
		[SerializeField]
		private Text mpValue;
		[SerializeField]
		private Image mpBar;
		[SerializeField]
		private Image rarityIcon;
		[SerializeField]
		private Image checkBox;
		[SerializeField]
		private RawImage faceImage;
		[SerializeField]
		private UIDragRect dragRect;
		[SerializeField]
		private GameObject mpEmpty;
		[SerializeField]
		private GameObject huntLabel;
		[SerializeField]
		private GameObject downLabel;
		[SerializeField]
		private GameObject repairLabel;
		[SerializeField]
		private GameObject lostLabel;
		[SerializeField]
		private GameObject lostIcon;
		[SerializeField]
		private GameObject breakIcon;
		[SerializeField]
		private GameObject lpDanger;
		[SerializeField]
		private GameObject lpWarning;
		[SerializeField]
		private GameObject hpDanger;
		[SerializeField]
		private GameObject hpWarning;
		[SerializeField]
		private GameObject memoryEmpty;
		[SerializeField]
		private GameObject memoryFull;
		[SerializeField]
		private GameObject memoryBurning;
		[SerializeField]
		private GameObject lockFilter;
		[SerializeField]
		private GameObject selectFilter;
		[SerializeField]
		private Sprite[] checkSprites;
		private Model.UserWeapon uWeapon;
		/// <summary>
		/// Per-slot countdowns for the damage effects. A slot waits while its timer is above zero.
		/// SetDamageEffect and OnDisable reset the timers to 0.5 * i, so the three slots start at
		/// 0, 0.5 and 1.0 seconds.
		/// </summary>
		private float[] timers = new float[3];
		/// <summary>
		/// Damage effect animators, created on first need by SetDamageEffect and reused afterwards.
		/// </summary>
		private Animator[] effects = new Animator[3];
		/// <summary>
		/// Set once LoadWeapon has been requested for this weapon. It stops a second request, and
		/// it makes a texture that arrives later fade in instead of appearing at once.
		/// </summary>
		private bool faceLoad;
		private Animator supplyEffect;

		/// <summary>
		/// Mirrors lockFilter, which SetSupplyLock turns on for hunting weapons or weapons whose
		/// supply cost is zero.
		/// </summary>
		public bool locked
		{
			get { return lockFilter.activeSelf; }
		}

		public bool selected
		{
			get { return selectFilter.activeSelf; }
		}

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		/// <summary>
		/// SetFace returns at once after the face image is enabled, so calling it every frame only
		/// costs anything while a texture is still loading.
		/// </summary>
		void Update()
		{
			SetFace();
			UpdateDamageEffect();
			UpdateSupplyEffect();
		}

		public void Setup(Model.UserWeapon userWeapon, UIScrollRect scroll)
		{
			uWeapon = userWeapon;
			dragRect.uiScrollRect = scroll;
			Model.Weapon weapon = userWeapon.TryGetWeapon();
			weaponName.text = weapon.name;
			mpValue.text = userWeapon.mp + "/" + userWeapon.max_mp;
			mpBar.fillAmount = userWeapon.MpRate();
			rarityIcon.sprite = IconAtlas.RarityIcon(weapon.rarity_code);
			rarityIcon.SetNativeSize();
			repairLabel.SetActive(userWeapon.in_dock);
			huntLabel.SetActive(userWeapon.hunting);
			// Shown whenever MP is below maximum, not only when MP is zero.
			mpEmpty.SetActive(userWeapon.mp < userWeapon.max_mp);
			SetHeart();
			SetLpStatus();
			SetHpStatus();
			SetSupplyLock();
			SetSupplySelect();
			SetSupplyEffect();
			// Clearing the texture before SetFace keeps a reused item from showing the previous
			// weapon's face. With faceLoad false, a texture that is already available appears
			// without a fade.
			faceImage.enabled = false;
			faceImage.texture = null;
			faceLoad = false;
			SetFace();
		}

		/// <summary>
		/// burning_heart wins over heart, and only one of the three memory objects is left active.
		/// </summary>
		void SetHeart()
		{
			if (uWeapon.burning_heart)
			{
				memoryFull.SetActive(false);
				memoryEmpty.SetActive(false);
				memoryBurning.SetActive(true);
			}
			else if (uWeapon.heart == true)
			{
				memoryFull.SetActive(true);
				memoryEmpty.SetActive(false);
				memoryBurning.SetActive(false);
			}
			else
			{
				memoryFull.SetActive(false);
				memoryEmpty.SetActive(true);
				memoryBurning.SetActive(false);
			}
		}

		/// <summary>
		/// Relies on repairLabel having been set in Setup: a broken LP shows the lost label only
		/// when the weapon is not in repair.
		/// </summary>
		void SetLpStatus()
		{
			WeaponHealth.Status lp = WeaponHealth.LpCheck(uWeapon.lp, uWeapon.max_lp);
			if (lp == WeaponHealth.Status.Broken)
			{
				lostLabel.SetActive(!repairLabel.activeSelf);
				lostIcon.SetActive(true);
				lpDanger.SetActive(false);
				lpWarning.SetActive(false);
			}
			else if (lp == WeaponHealth.Status.Danger)
			{
				lostLabel.SetActive(false);
				lostIcon.SetActive(false);
				lpDanger.SetActive(true);
				lpWarning.SetActive(false);
			}
			else if (lp == WeaponHealth.Status.Warning)
			{
				lostIcon.SetActive(false);
				lostLabel.SetActive(false);
				lpDanger.SetActive(false);
				lpWarning.SetActive(true);
			}
			else
			{
				lostIcon.SetActive(false);
				lostLabel.SetActive(false);
				lpDanger.SetActive(false);
				lpWarning.SetActive(false);
			}
		}

		/// <summary>
		/// Must run after SetLpStatus. The break icon gives way to the lost icon, and the down
		/// label is hidden when the repair or lost label shows. Any HP status other than normal
		/// starts the damage effects; a normal status hides their parent.
		/// </summary>
		void SetHpStatus()
		{
			WeaponHealth.Status lp = WeaponHealth.HpCheck(uWeapon.hp, uWeapon.max_hp);
			if (lp == WeaponHealth.Status.Broken || lp == WeaponHealth.Status.Danger || lp == WeaponHealth.Status.Warning)
			{
				breakIcon.SetActive(!lostIcon.activeSelf);
				SetDamageEffect();
			}
			else
			{
				breakIcon.SetActive(false);
				effectParent.gameObject.SetActive(false);
			}
			if (lp == WeaponHealth.Status.Broken)
			{
				downLabel.SetActive(!repairLabel.activeSelf && !lostLabel.activeSelf);
				hpDanger.SetActive(false);
				hpWarning.SetActive(false);
			}
			else if (lp == WeaponHealth.Status.Danger)
			{
				downLabel.SetActive(false);
				hpDanger.SetActive(true);
				hpWarning.SetActive(false);
			}
			else if (lp == WeaponHealth.Status.Warning)
			{
				downLabel.SetActive(false);
				hpDanger.SetActive(false);
				hpWarning.SetActive(true);
			}
			else
			{
				downLabel.SetActive(false);
				hpDanger.SetActive(false);
				hpWarning.SetActive(false);
			}
		}

		/// <summary>
		/// Creates the three damage effects on the first call and reuses them afterwards. Each one
		/// is scaled to 0.8, put on this item's layer, hidden, and sorted one above the parent
		/// canvas so the SpriteRenderer draws over the UI (order 1 if there is no canvas). Its
		/// timer is then restaged at 0, 0.5 or 1.0 seconds.
		/// </summary>
		void SetDamageEffect()
		{
			effectParent.gameObject.SetActive(true);
			Canvas canvas = GetComponentInParent<Canvas>();
			GameObject effect = null;
			for (int i = 0; i < effects.Length; ++i)
			{
				if (effects[i] == null)
				{
					effect = this.damageEffect.CloneAsChildren(this.effectParent, CloneMode.FollowParent);
					effects[i] = effect.GetComponent<Animator>();
				}
				else
				{
					effect = effects[i].gameObject;
				}
				effect.transform.localScale = Vector3.one * 0.8f;
				effect.layer = gameObject.layer;
				effect.SetActive(false);
				SpriteRenderer renderer = effect.GetComponent<SpriteRenderer>();
				if (canvas != null)
				{
					renderer.sortingLayerID = canvas.sortingLayerID;
					renderer.sortingOrder = canvas.sortingOrder + 1;
				}
				else
				{
					renderer.sortingOrder = 1;
				}
				timers[i] = 0.5f * i;
			}
		}

		void SetSupplyLock()
		{
			bool isLock = false;
			isLock |= uWeapon.hunting;
			// A zero supply cost also locks the item, as hunting does.
			isLock |= uWeapon.SupplyCost() == 0;
			lockFilter.SetActive(isLock);
		}

		/// <summary>
		/// Reads lockFilter, so SetSupplyLock must run first. A locked weapon never shows as
		/// selected even if the supply data contains it. checkSprites[1] marks the selected state
		/// and checkSprites[0] every other state.
		/// </summary>
		void SetSupplySelect()
		{
			bool isSelect = SupplyManager.Data.ContainsSupply(uWeapon);
			if (isSelect && !lockFilter.activeSelf)
			{
				checkBox.sprite = checkSprites[1];
				checkBox.SetNativeSize();
				selectFilter.SetActive(true);
			}
			else
			{
				checkBox.sprite = checkSprites[0];
				checkBox.SetNativeSize();
				selectFilter.SetActive(false);
			}
		}

		/// <summary>
		/// The result effect is created on first use and then reused. It is placed on the face
		/// image, scaled by 3 and sorted two above the canvas, which puts it above the damage
		/// effects at +1. A weapon with no result hides any existing effect.
		/// </summary>
		void SetSupplyEffect()
		{
			if (SupplyManager.Data.ContainsResult(uWeapon))
			{
				GameObject effect = null;
				if (supplyEffect == null)
				{
					effect = Instantiate(SupplyManager.Asset.GetSupplyEffect());
					effect.transform.SetParent(transform);
					supplyEffect = effect.GetComponent<Animator>();
				}
				else
				{
					effect = supplyEffect.gameObject;
				}
				effect.SetActive(true);
				effect.layer = gameObject.layer;
				Transform trans = supplyEffect.transform;
				trans.position = faceImage.transform.position;
				trans.localScale = Vector3.one * 3f;
				Canvas canvas = GetComponentInParent<Canvas>();
				SpriteRenderer renderer = trans.GetComponent<SpriteRenderer>();
				if (canvas != null)
				{
					renderer.sortingLayerID = canvas.sortingLayerID;
					renderer.sortingOrder = canvas.sortingOrder + 2;
				}
				else
				{
					renderer.sortingOrder = 2;
				}
			}
			else if (supplyEffect != null)
			{
				supplyEffect.gameObject.SetActive(false);
			}
		}

		void SetFace()
		{
			if (uWeapon == null || faceImage.enabled)
			{
				return;
			}
			// Asks the asset cache for the face texture. While it is null, LoadWeapon is requested
			// only once, and later frames simply retry this lookup.
			faceImage.texture = SupplyManager.Asset.GetWeapon(uWeapon);
			if (faceImage.texture != null)
			{
				faceImage.enabled = true;
				faceImage.SetNativeSize();
				// A texture that arrives after a load request fades from alpha 0 to 1 over 0.3
				// seconds; one found right away is shown opaque.
				if (faceLoad)
				{
					faceImage.color = new Color(1f, 1f, 1f, 0f);
					faceImage.DOFade(1f, 0.3f);
				}
				else
				{
					faceImage.color = Color.white;
				}
			}
			else if (!faceLoad)
			{
				SupplyManager.Asset.LoadWeapon(uWeapon);
				faceLoad = true;
			}
		}

		/// <summary>
		/// Each slot cycles through three steps. While its timer is positive, the timer counts down
		/// by frame time. When it reaches zero and the effect is hidden, the effect is shown at a
		/// random point inside effectParent's rect. Once the effect's first-layer state reaches
		/// normalizedTime 1, it is hidden and the timer gains one second, so an effect that ended
		/// at a timer of -0.02 waits 0.98 seconds before the next burst.
		/// </summary>
		void UpdateDamageEffect()
		{
			// effectParent is inactive when HP is normal, so the effects stop updating.
			if (!effectParent.gameObject.activeInHierarchy)
			{
				return;
			}
			for (int i = 0; i < effects.Length; ++i)
			{
				if (effects[i] == null)
				{
					continue;
				}
				if (timers[i] <= 0f)
				{
					if (effects[i].isActiveAndEnabled)
					{
						AnimatorStateInfo info = effects[i].GetCurrentAnimatorStateInfo(0);
						if (1f <= info.normalizedTime)
						{
							effects[i].gameObject.SetActive(false);
							++timers[i];
						}
					}
					else
					{
						effects[i].gameObject.SetActive(true);
						Vector3 pos = effects[i].transform.localPosition;
						Rect rect = effectParent.rect;
						pos.x = Random.Range(rect.xMin, rect.xMax);
						pos.y = Random.Range(rect.yMin, rect.yMax);
						effects[i].transform.localPosition = pos;
					}
				}
				else
				{
					timers[i] -= Time.deltaTime;
				}
			}
		}

		void UpdateSupplyEffect()
		{
			if (supplyEffect == null || !supplyEffect.isActiveAndEnabled)
			{
				return;
			}
			AnimatorStateInfo info = supplyEffect.GetCurrentAnimatorStateInfo(0);
			// The supply effect plays its state through once and is then hidden.
			if (1f <= info.normalizedTime)
			{
				supplyEffect.gameObject.SetActive(false);
			}
		}

		void OnClick()
		{
			// A locked item only plays a sound; the supply list and other views are left
			// unchanged.
			if (lockFilter.activeSelf)
			{
				SoundController.PlaySE(Nordatro.Sound.SE.KeyOpen);
				return;
			}
			else if (selectFilter.activeSelf)
			{
				SoundController.PlaySE(Nordatro.Sound.SE.TapBack);
				SupplyManager.Data.RemoveSupply(uWeapon);
			}
			else
			{
				SoundController.PlaySE(Nordatro.Sound.SE.TapNext);
				SupplyManager.Data.AddSupply(uWeapon);
			}
			// Refreshes the deck and menu after the supply list changes.
			SupplyManager.UI.Deck.Refresh();
			SupplyManager.UI.Menu.Refresh();
		}

		/// <summary>
		/// Damage effects are kept but hidden, with their stagger restored. The supply effect is
		/// destroyed and its field cleared, so SetSupplyEffect instantiates a new one next time.
		/// </summary>
		void OnDisable()
		{
			for (int i = 0; i < effects.Length; ++i)
			{
				if (effects[i] != null)
				{
					effects[i].gameObject.SetActive(false);
                    timers[i] = 0.5f * i;
				}
			}
			if(supplyEffect != null)
			{
				Destroy(supplyEffect.gameObject);
				supplyEffect = null;
			}
		}
	}
}
