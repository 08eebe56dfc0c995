/*
 * Renders one soul and weapon pair slot of a party editor. Setup either shows an empty frame, or
 * clears every status marker through InActive and then fills in job and weapon data. SetWeapon
 * only switches markers on, and it reads markers it set earlier to decide later ones. Portrait
 * textures arrive separately through SetFace and SetJob(Texture2D), which callers repeat until
 * they return true. When the weapon's HP is not normal, three pooled animators are staged and
 * Update cycles them at random spots, while taps and long presses are forwarded to the public
 * Action fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Nordatro;
using Nordatro.UI;
using Model;

namespace Note.UI
{
	public class EditPartyPair : MonoBehaviour
	{
		[Header("ソウルの情報")]
		[SerializeField] private Text jobLevel = null;
		[SerializeField] private Image jobClass = null;
		[SerializeField] private RawImage jobImage = null;
		[SerializeField] private GameObject jobLoading = null;
		[SerializeField] private Sprite[] classIcons = null;

		[SerializeField, Header("武器の情報")] private Text weaponName = null;
		[SerializeField] private Text weaponLevel = null;
		[SerializeField] private Image weaponRarity = null;
		[SerializeField] private Image hpBar = null;
		[SerializeField] private Image mpBar = null;
		[SerializeField] private Image atkRank = null;
		[SerializeField] private Image defRank = null;
		[SerializeField] private RawImage faceImage = null;
		[SerializeField] private GameObject faceLoading = null;

		[SerializeField, Header("武器のステータス")] private GameObject assistant= null;
		[SerializeField] private GameObject mpEmpty= null;
		[SerializeField] private GameObject huntLabel= null;
		[SerializeField] private GameObject downLabel= null;
		[SerializeField] private GameObject repairLabel= null;
		[SerializeField] private GameObject storageLabel = null;
		[SerializeField] private GameObject lostLabel= null;
		[SerializeField] private GameObject lostIcon= null;
		[SerializeField] private GameObject breakIcon= null;
		[SerializeField] private GameObject lpDanger= null;
		[SerializeField] private GameObject lpWarning= null;
		[SerializeField] private GameObject hpDanger= null;
		[SerializeField] private GameObject hpWarning= null;
		[SerializeField] private GameObject memoryEmpty= null;
		[SerializeField] private GameObject memoryFull= null;
		[SerializeField] private GameObject memoryBurning= null;

		[SerializeField, Header("エフェクト")] private Prefab damageEffect = null;
		[SerializeField] private RectTransform effectParent = null;
		// エフェクト処理
		private float[] timers = new float[3];
		/// <summary>
		/// Pooled damage-effect animators, created on the first SetDamageEffect call and reused by
		/// later Setup calls.
		/// </summary>
		private Animator[] effects = new Animator[3];

		[SerializeField, Header("その他")] private GameObject partnerRoot= null;
		[SerializeField] private GameObject changeIcon = null;
		[SerializeField] private GameObject firstLabel= null;
		[SerializeField] private Image flameImage = null;
		[SerializeField] private Sprite[] flameSprites = null;
		[SerializeField] private UIDragScrollView[] dragViews = null;
		[SerializeField] private UIDragRect[] dragRects = null;

		/// <summary>
		/// Fade tweens are built once with auto-kill off so each new texture can restart them;
		/// OnDestroy kills them.
		/// </summary>
		private Tween faceTween = null;
		private Tween jobTween = null;

		public Action onEmptyClick = null;
		public Action onWeaponClick = null;
		public Action onWeaponLongPress = null;
		public Action onJobClick = null;
		public Action onJobLongPress = null;

		/// <summary>
		/// A pair counts as empty when either side is null; then only the frame changes, to
		/// flameSprites[1] with the change icon when an onEmptyClick handler exists, else
		/// flameSprites[2]. A filled pair must run InActive before SetJob and SetWeapon, since
		/// SetWeapon only turns markers on.
		/// </summary>
		public void Setup(UserJob userJob, UserWeapon userWeapon)
		{
			// 空のセットであるか
			bool isEmpty = userJob == null || userWeapon == null;
			// パートナー情報を表示するか
			partnerRoot.SetActive(!isEmpty);
			// 空のセット
			if (isEmpty)
			{
				// 変更アイコンの表示フラグ
				bool active = onEmptyClick != null;
				// 変更アイコンの表示設定
				changeIcon.SetActive(active);
				// フレーム変更
				flameImage.sprite = active ? flameSprites[1] : flameSprites[2];
				flameImage.SetNativeSize();
			}
			else{
				// フレーム変更
				flameImage.sprite = flameSprites[0];
				flameImage.SetNativeSize();

				// 何もつけていなければ変更アイコンを表示しない
				changeIcon.SetActive(false);
				// 情報を未設定へ
				InActive();
				// ソウル情報の設定
				SetJob(userJob);
				// 武器情報の設定
				SetWeapon(userWeapon);
			}
		}

		/// <summary>
		/// パーティ内の最初の装備に印をつける
		/// </summary>
		public void EnableFirst(bool value)
		{
			firstLabel.SetActive(value);
		}

		/// <summary>
		/// ソウルの情報をセット
		/// </summary>
		private void SetJob(UserJob userJob)
		{
			Job job = userJob.TryGetJob();
			jobLevel.text = userJob.level.ToString();
			int jobClassIndex = job.rarity - 1;
			// Rarity 1 maps to index 0; the clamp keeps rarity 0 or below at the first icon and
			// rarities past the last icon at the last.
			jobClass.sprite = classIcons[Mathf.Clamp(jobClassIndex, 0, classIcons.Length - 1)];
			jobClass.SetNativeSize();
		}

		/// <summary>
		/// 武器の情報をセット
		/// </summary>
		private void SetWeapon(UserWeapon userWeapon)
		{
			// The master weapon is used without a null check. The steps below run in a fixed order
			// because later checks read markers set earlier: repair before LOST, LOST before
			// BREAK, and repair, LOST and storage before DOWN.
			Weapon weapon = userWeapon.TryGetWeapon();
			weaponName.text = weapon.name;
			weaponLevel.text = userWeapon.level.ToString();
			hpBar.fillAmount = userWeapon.HpRate();
			mpBar.fillAmount = userWeapon.MpRate();
			atkRank.sprite = IconAtlas.ParameterRank(userWeapon.attack_rank);
			atkRank.SetNativeSize();
			defRank.sprite = IconAtlas.ParameterRank(userWeapon.defense_rank);
			defRank.SetNativeSize();
			weaponRarity.sprite = IconAtlas.RarityIcon(weapon.rarity_code);
			weaponRarity.SetNativeSize();

			// Marks the pair whose weapon id matches the assistant weapon id held in GameData.
			assistant.SetActive(GameData.AssistantWeaponId == userWeapon.weapon_id);

			// メモリー状況の表示切替
			if (userWeapon.burning_heart)
			{
				// Exactly one memory marker lights: burning_heart wins over heart, and when
				// neither is set the empty marker shows.
				memoryBurning.SetActive(true);
			}
			else if (userWeapon.heart)
			{
				memoryFull.SetActive(true);
			}
			else
			{
				memoryEmpty.SetActive(true);
			}

			// 修理中・ハント中・保管庫の表示
			repairLabel.SetActive(userWeapon.in_dock);
			huntLabel.SetActive(userWeapon.hunting);
			storageLabel.SetActive(userWeapon.in_depot);

			// 武器のMPが最大値未満のとき
			mpEmpty.SetActive(userWeapon.mp < userWeapon.max_mp);

			// LPによる「LOST」表示
			WeaponHealth.Status lpStatus = WeaponHealth.LpCheck(userWeapon.lp, userWeapon.max_lp);
			// At most one LP marker path runs: Broken lights the LOST icon, plus the LOST label
			// unless the repair label went on above; Danger and Warning light their own marker;
			// any other status adds nothing.
			if (lpStatus == WeaponHealth.Status.Broken)
			{
				lostIcon.SetActive(true);

				// 修理中の場合はLOSTを表示しない
				if (!repairLabel.activeSelf)
				{
					lostLabel.SetActive(true);
				}
			}
			else if (lpStatus == WeaponHealth.Status.Danger)
			{
				lpDanger.SetActive(true);
			}
			else if (lpStatus == WeaponHealth.Status.Warning)
			{
				lpWarning.SetActive(true);
			}

			// HPによる「BREAK」表示
			WeaponHealth.Status hpStatus = WeaponHealth.HpCheck(userWeapon.hp, userWeapon.max_hp);
			// Any HP status other than Normal starts the damage effects; the BREAK icon is skipped
			// while the LOST icon is shown, so LOST takes its place.
			if (hpStatus != WeaponHealth.Status.Normal)
			{
				if (!lostIcon.activeSelf)
				{
					breakIcon.SetActive(true);
				}

				// ダメージエフェクト
				SetDamageEffect();
			}

			// HPによる「DOWN」表示
			if (hpStatus == WeaponHealth.Status.Broken)
			{
				// 修理中 > LOST > 保管庫の場合はDOWNを表示しない
				if (!repairLabel.activeSelf && !lostLabel.activeSelf && !storageLabel.activeSelf)
				{
					// DOWN stays hidden if any of the repair, LOST or storage labels is on; for
					// Danger and Warning only the HP markers show.
					downLabel.SetActive(true);
				}
			}
			else if (hpStatus == WeaponHealth.Status.Danger)
			{
				hpDanger.SetActive(true);
			}
			else if (hpStatus == WeaponHealth.Status.Warning)
			{
				hpWarning.SetActive(true);
			}
		}

		/// <summary>
		/// 画像表示を無効に
		/// </summary>
		private void InActive()
		{
			// Disabling the images re-arms SetFace and SetJob(Texture2D), which return early while
			// their image is enabled, and puts both portraits back into their loading state.
			faceImage.enabled = false;
			faceImage.texture = null;
			faceLoading.SetActive(true);

			jobImage.enabled = false;
			jobImage.texture = null;
			jobLoading.SetActive(true);

			// Hides the damage effects until SetDamageEffect turns the parent on again;
			// UpdateDamageEffect stops while it is off.
			effectParent.gameObject.SetActive(false);

			assistant.SetActive(false);
			mpEmpty.SetActive(false);
			huntLabel.SetActive(false);
			downLabel.SetActive(false);
			repairLabel.SetActive(false);
			storageLabel.SetActive(false);
			lostLabel.SetActive(false);
			lostIcon.SetActive(false);
			breakIcon.SetActive(false);
			lpDanger.SetActive(false);
			lpWarning.SetActive(false);
			hpDanger.SetActive(false);
			hpWarning.SetActive(false);
			memoryEmpty.SetActive(false);
			memoryFull.SetActive(false);
			memoryBurning.SetActive(false);
		}

		/// <summary>
		/// 武器画像をセット
		/// </summary>
		public bool SetFace(Texture2D texture, bool tween = true)
		{
			// 一度取得出来てればそれを表示する
			if (faceImage.enabled) return true;
			
			// Returns true when a portrait is on screen, from this call or an earlier one. It
			// returns false while the texture is still null, so the caller can try again later.
			faceImage.texture = texture;
			if (faceImage.texture != null)
			{
				faceImage.enabled = true;
				faceImage.SetNativeSize();

				faceLoading.SetActive(false);

				if(tween)
				{
					// Starts fully transparent so the 0.3 s fade runs from alpha 0 to 1; with
					// tween false the image keeps its current color.
					faceImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
					if (faceTween == null)
					{
						faceTween = faceImage.DOFade(1.0f, 0.3f).SetAutoKill(false);
					}
					else
					{
						faceTween.Restart();
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// ソウル画像をセット
		/// </summary>
		public bool SetJob(Texture2D texture, bool tween = true)
		{
			// 一度取得出来てればそれを表示する
			if (jobImage.enabled) return true;

			// Same contract as SetFace, applied to the soul portrait with its own tween.
			jobImage.texture = texture;
			if (jobImage.texture != null)
			{
				jobImage.enabled = true;
				jobImage.SetNativeSize();

				jobLoading.SetActive(false);

				if (tween)
				{
					jobImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
					if (jobTween == null)
					{
						jobTween = jobImage.DOFade(1.0f, 0.3f).SetAutoKill(false);
					}
					else
					{
						jobTween.Restart();
					}
				}
				return true;
			}
			return false;
		}

		public void SetScrollView(UIScrollView scrollView)
		{
			for (int i = 0; i < dragViews.Length; i++)
			{
				dragViews[i].scrollView = scrollView;
			}
		}

		public void SetScrollRect(UIScrollRect scrollRect)
		{
			for (int i = 0; i < dragRects.Length; i++)
			{
				dragRects[i].uiScrollRect = scrollRect;
			}
		}

		/// <summary>
		/// Turns the effect parent on and stages all three animators, cloning them from
		/// damageEffect on the first call and reusing them afterwards. Each one is shrunk to 0.8,
		/// put on this object's layer and hidden. Its start delay is 0.5 × index, which gives 0,
		/// 0.5 and 1.0 seconds.
		/// </summary>
		private void SetDamageEffect()
		{
			effectParent.gameObject.SetActive(true);
			GameObject clone = null;
			for (int i = 0; i < effects.Length; i++)
			{
				if (effects[i] == null)
				{
					clone = damageEffect.CloneAsChildren(effectParent, CloneMode.FollowParent);
					effects[i] = clone.GetComponent<Animator>();
				}
				else
				{
					clone = effects[i].gameObject;
				}

				clone.transform.localScale = Vector3.one * 0.8f;
				clone.layer = gameObject.layer;
				clone.SetActive(false);
				timers[i] = 0.5f * i;
			}
		}

		/// <summary>
		/// ダメージ時のエフェクト管理
		/// </summary>
		public void UpdateDamageEffect()
		{
			// Nothing runs while the parent or any ancestor is inactive, which is the state for
			// weapons without damage.
			if (!effectParent.gameObject.activeInHierarchy) return;

			for (int i = 0; i < effects.Length; i++)
			{
				if (effects[i] == null) continue;
				// Per effect, a positive timer counts down by frame time. At zero or below, a
				// hidden effect appears at a random point inside effectParent's rect. A shown one
				// waits until its first-layer state reaches normalizedTime 1, then hides and gets
				// 1 second added, so a timer at -0.02 becomes 0.98 and the effect returns about a
				// second later.
				if (timers[i] <= 0.0f)
				{
					if(effects[i].isActiveAndEnabled)
					{
						var info = effects[i].GetCurrentAnimatorStateInfo(0);
						if(info.normalizedTime >= 1.0f)
						{
							effects[i].gameObject.SetActive(false);
							timers[i] += 1.0f;
						}
					}
					else
					{
						effects[i].gameObject.SetActive(true);

						// 位置をランダム設定
						var pos = effects[i].transform.localPosition;
						var rect = effectParent.rect;
						pos.x = UnityEngine.Random.Range(rect.xMin, rect.xMax);
						pos.y = UnityEngine.Random.Range(rect.yMin, rect.yMax);
						effects[i].transform.localPosition = pos;
					}
				}
				else
				{
					timers[i] -= Time.deltaTime;
				}
			}
		}

		/// <summary>
		/// Each handler calls its Action only when one is set; with a null Action the tap does
		/// nothing.
		/// </summary>
		public void OnEmptyClickAction()
		{
			if (onEmptyClick != null) onEmptyClick();
		}

		public void OnWeaponClickAction()
		{
			if (onWeaponClick != null) onWeaponClick();
		}

		public void OnWeaponLongPressAction()
		{
			if (onWeaponLongPress != null) onWeaponLongPress();
		}

		public void OnJobClickAction()
		{
			if (onJobClick != null) onJobClick();
		}

		public void OnJobLongPressAction()
		{
			if (onJobLongPress != null) onJobLongPress();
		}

		private void Update()
		{
			UpdateDamageEffect();
		}

		private void OnDisable()
		{
			// Hides the effects and restores the 0, 0.5 and 1.0 second stagger, so the cycle
			// starts over when the object is enabled again.
			for (int i = 0; i < effects.Length; i++)
			{
				if (effects[i] != null)
				{
					effects[i].gameObject.SetActive(false);
					timers[i] = 0.5f * i;
				}
			}
		}

		private void OnDestroy()
		{
			// The tweens have auto-kill off, so they are killed here explicitly.
			if (faceTween != null)
			{
				faceTween.Kill();
				faceTween = null;
			}

			if (jobTween != null)
			{
				jobTween.Kill();
				jobTween = null;
			}
		}
	}
}
