/*
 * Shows one owned weapon as a list entry. Setup fills in the name, numbers, rank and rarity
 * sprites, and the status labels from a UserWeapon. The face texture is handed in later through
 * SetFace, and the damage effects that Setup may start are animated frame by frame in Update. The
 * methods share the effects and timers arrays of three slots and the faceTween. InActive, called
 * from Setup, resets the indicators and the face so that nothing from an earlier Setup call stays
 * visible.
 */
using DG.Tweening;
using Nordatro;
using Nordatro.Sort.UI;
using Nordatro.UI;
using Model;
using System;
using UnityEngine;
using UnityEngine.UI;
using Utage.UGUI;

namespace Note.UI
{
	/// <summary>
	/// 所持武器パーツ (WeaponList から)
	/// [ Unityオブジェクト参照 ]
	/// Front.Weapons.uGUI.Parts
	/// </summary>
	public class WeaponParts : MonoBehaviour
	{
		[Header("武器の情報")]
		[SerializeField]
		Text weaponName = null;
		[SerializeField]
		Text karmaNumber = null;
		[SerializeField]
		UguiNovelText levelNumber = null;
		[SerializeField]
		UguiNovelText levelDenom = null;
		[SerializeField]
		UguiNovelText hpNumber = null;
		[SerializeField]
		UguiNovelText hpDenom = null;
		[SerializeField]
		UguiNovelText lpNumber = null;
		[SerializeField]
		UguiNovelText lpDenom = null;
		[SerializeField]
		Image rarityIcon = null;
		[SerializeField]
		Image deckIcon = null;
		[SerializeField]
		Image hpBar = null;
		[SerializeField]
		Image atkRank = null;
		[SerializeField]
		Image defRank = null;
		[SerializeField]
		RawImage faceImage = null;
		[SerializeField]
		GameObject faceLoading = null;
		[SerializeField]
		Sprite[] deckSequences = null;

		[Header("武器のステータス")]
		[SerializeField]
		GameObject assistant = null;
		[SerializeField]
		GameObject favorite = null;
		[SerializeField]
		GameObject mpEmpty = null;
		[SerializeField]
		GameObject huntLabel = null;
		[SerializeField]
		GameObject downLabel = null;
		[SerializeField]
		GameObject repairLabel = null;
		[SerializeField]
		GameObject lostLabel = null;
		[SerializeField]
		GameObject lostIcon = null;
		[SerializeField]
		GameObject breakIcon = null;
		[SerializeField]
		GameObject lpDanger = null;
		[SerializeField]
		GameObject lpWarning = null;
		[SerializeField]
		GameObject hpDanger = null;
		[SerializeField]
		GameObject hpWarning = null;
		[SerializeField]
		GameObject memoryEmpty = null;
		[SerializeField]
		GameObject memoryFull = null;
		[SerializeField]
		GameObject memoryBurning = null;

		[Header("エフェクト")]
		[SerializeField]
		Prefab damageEffect = null;
		[SerializeField]
		RectTransform effectParent = null;

		[Header("その他")]
		[SerializeField]
		GameObject removeObject = null;
		[SerializeField]
		GameObject weaponObject = null;
		[SerializeField]
		GameObject maskObject = null;
		[SerializeField]
		UIDragScrollView dragView = null;
		[SerializeField]
		UIDragRect dragRect = null;
		[SerializeField]
		Global.UI.TapEvent tapEvent = null;

		public Action onClick;
		public Action onLongPress;

		/// <summary>
		/// Created only once and kept alive so that later fades can Restart it. OnDestroy kills it.
		/// </summary>
		Tween faceTween;
		/// <summary>
		/// Per-slot countdown in seconds. A slot's effect is shown only after its timer drops to 0
		/// or below.
		/// </summary>
		float[] timers = new float[3];
		/// <summary>
		/// Lazily filled by SetDamageEffect. A null slot is skipped by UpdateDamageEffect and
		/// OnDisable.
		/// </summary>
		Animator[] effects = new Animator[3];

		/// <summary>
		/// 初期化を行います。
		/// </summary>
		/// <param name="userWeapon">武器モデル。</param>
		public void Setup(UserWeapon userWeapon)
		{
			// 武器がなければ何もしない
			if (userWeapon == null)
			{
				// A null weapon only swaps to the placeholder object. The indicators are not reset
				// in this case.
				removeObject.SetActive(true);
				weaponObject.SetActive(false);

				return;
			}
			removeObject.SetActive(false);
			weaponObject.SetActive(true);

			// 初期化
			InActive();

			// マスターを取得
			Weapon weapon = userWeapon.TryGetWeapon();

			// 項目をセットする
			weaponName.text = weapon.name;
			// Every field below is overwritten on each call. Only the conditional indicators rely
			// on InActive having hidden them first.
			karmaNumber.text = userWeapon.mature.ToString();
			levelNumber.text = userWeapon.level.ToString();
			levelDenom.text = $"/{userWeapon.max_level}";
			hpNumber.text = userWeapon.hp.ToString();
			hpDenom.text = $"/{userWeapon.max_hp}";
			hpBar.fillAmount = userWeapon.HpRate();
			lpNumber.text = userWeapon.lp.ToString();
			lpDenom.text = $"/{userWeapon.max_lp}";

			atkRank.sprite = IconAtlas.ParameterRank(userWeapon.attack_rank);
			atkRank.SetNativeSize();
			defRank.sprite = IconAtlas.ParameterRank(userWeapon.defense_rank);
			defRank.SetNativeSize();
			rarityIcon.sprite = IconAtlas.RarityIcon(weapon.rarity_code);
			rarityIcon.SetNativeSize();
			assistant.SetActive((GameData.AssistantWeaponId == userWeapon.weapon_id));
			favorite.SetActive(userWeapon.favorite);

			// The deck sequence is 1-based, and 0 or less leaves the deck icon hidden by InActive.
			// The index is clamped to the sprite array: with 4 sprites, sequence 1 gives index 0
			// and sequence 9 gives index 3.
			if (0 < userWeapon.user_deck_sequence)
			{
				deckIcon.gameObject.SetActive(true);
				int deckSequence = Mathf.Clamp((userWeapon.user_deck_sequence - 1), 0, deckSequences.Length - 1);
				deckIcon.sprite = deckSequences[deckSequence];
				deckIcon.SetNativeSize();
			}

			// Exactly one memory indicator is shown, and burning_heart wins over heart.
			if (userWeapon.burning_heart)
			{
				memoryBurning.SetActive(true);
			}
			else
			{
				if (userWeapon.heart)
				{
					memoryFull.SetActive(true);
				}
				else
				{
					memoryEmpty.SetActive(true);
				}
			}

			// 修理中、狩猟中
			repairLabel.SetActive(userWeapon.in_dock);
			huntLabel.SetActive(userWeapon.hunting);
			// Shown whenever mp is below max_mp, not only when it is zero.
			mpEmpty.SetActive((userWeapon.mp < userWeapon.max_mp));

			// 武器が喪失しているか
			WeaponHealth.Status statusLP = WeaponHealth.LpCheck(userWeapon.lp, userWeapon.max_lp);
			if (statusLP == WeaponHealth.Status.Broken)
			{
				lostIcon.SetActive(true);
				// The repair label set just above takes precedence over the lost label.
				if (!repairLabel.activeSelf)
				{
					lostLabel.SetActive(true);
				}
			}
			else if (statusLP == WeaponHealth.Status.Danger)
			{
				lpDanger.SetActive(true);
			}
			else if (statusLP == WeaponHealth.Status.Warning)
			{
				lpWarning.SetActive(true);
			}

			// 武器が破壊されているかどうか
			WeaponHealth.Status statusHP = WeaponHealth.HpCheck(userWeapon.hp, userWeapon.max_hp);
			// Any HP status other than None starts the damage effects and shows the break icon,
			// unless the lost icon is already showing.
			if (statusHP != WeaponHealth.Status.None)
			{
				if (!lostIcon.activeSelf)
				{
					breakIcon.SetActive(true);
				}
				SetDamageEffect();
			}
			if (statusHP == WeaponHealth.Status.Broken)
			{
				// The down label is shown only when neither the repair label nor the lost label is
				// visible.
				if ((!repairLabel.activeSelf) && (!lostLabel.activeSelf))
				{
					downLabel.SetActive(true);
				}
			}
			else if (statusHP == WeaponHealth.Status.Danger)
			{
				hpDanger.SetActive(true);
			}
			else if (statusHP == WeaponHealth.Status.Warning)
			{
				hpWarning.SetActive(true);
			}
		}

		/// <summary>
		/// 初期化を行います。
		/// </summary>
		void InActive()
		{
			// Disabling the face image is what lets SetFace accept the next texture.
			faceImage.enabled = false;
			faceImage.texture = null;
			faceLoading.SetActive(true);

			deckIcon.gameObject.SetActive(false);
			// Hiding the parent pauses UpdateDamageEffect until SetDamageEffect shows it again.
			effectParent.gameObject.SetActive(false);
			assistant.SetActive(false);
			mpEmpty.SetActive(false);
			downLabel.SetActive(false);
			repairLabel.SetActive(false);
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
		/// テクスチャをセットします。
		/// </summary>
		/// <param name="texture">テクスチャ画像。</param>
		/// <returns>成功ならtrue。</returns>
		public bool SetFace(Texture2D texture, bool tween = false)
		{
			// Once a face is shown, later calls return true without replacing it, until Setup runs
			// InActive.
			if (faceImage.enabled)
			{
				return true;
			}

			faceImage.texture = texture;
			// A null texture returns false and keeps the loading indicator visible, so the caller
			// can try again.
			if (faceImage.texture != null)
			{
				faceImage.enabled = true;
				faceImage.SetNativeSize();
				faceLoading.SetActive(false);
				if (tween)
				{
					// Starts fully transparent and fades to alpha 1 over 0.3 seconds.
					faceImage.color = new Color(1f, 1f, 1, 0f);
					if (faceTween == null)
					{
						// SetAutoKill(false) keeps the tween after it completes so it can be
						// replayed with Restart.
						faceTween = faceImage.DOFade(1f, 0.3f).SetAutoKill(false);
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
		/// UIScrollViewを参照を行います。
		/// </summary>
		/// <param name="scrollView">バインドするUIの參照。</param>
		public void SetScrollView(UIScrollView scrollView)
		{
			dragView.scrollView = scrollView;
		}

		/// <summary>
		/// UIScrollRectを参照を行います。
		/// </summary>
		/// <param name="scrollRect">バインドするUIの參照。</param>
		public void SetScrollRect(UIScrollRect scrollRect)
		{
			dragRect.uiScrollRect = scrollRect;
		}

		/// <summary>
		/// タップイベントを無効するかを行います。
		/// </summary>
		/// <param name="value">trueなら有効、falseなら無効。</param>
		public void EnableClick(bool value)
		{
			tapEvent.enabled = value;
		}

		/// <summary>
		/// マスクにするかを行います。
		/// </summary>
		/// <param name="value">trueなら有効、falseなら無効。</param>
		public void EnableMask(bool value)
		{
			maskObject.SetActive(value);
		}

		/// <summary>
		/// クリックのデリゲートを処理をします。
		/// </summary>
		public void OnClickAction()
		{
			onClick?.Invoke();
		}

		/// <summary>
		/// 長押しのデリゲートを処理をします。
		/// </summary>
		public void OnLongPressAction()
		{
			onLongPress?.Invoke();
		}

		/// <summary>
		/// エフェクトの設定をします。
		/// </summary>
		void SetDamageEffect()
		{
			effectParent.gameObject.SetActive(true);
			GameObject effect = null;
			// Clones up to three effect instances on the first call and reuses them on later
			// calls. Each one is hidden with a staggered delay: slot 0 waits 0 s, slot 1 waits 0.5
			// s, slot 2 waits 1.0 s.
			for (int i = 0; i < effects.Length; i++)
			{
				if (effects[i] == null)
				{
					effect = damageEffect.CloneAsChildren(effectParent, CloneMode.FollowParent);
					effects[i] = effect.GetComponent<Animator>();
				}
				else
				{
					effect = effects[i].gameObject;
				}
				// The effect is scaled to 0.8 and given this object's layer.
				effect.transform.localScale = Vector3.one * 0.8f;
				effect.layer = gameObject.layer;
				effect.SetActive(false);
				timers[i] = 0.5f * i;
			}
		}

		/// <summary>
		/// 各エフェクトを更新します。
		/// </summary>
		void UpdateDamageEffect()
		{
			// Effects are not driven while their parent is inactive in the hierarchy.
			if (!effectParent.gameObject.activeInHierarchy)
			{
				return;
			}

			for (int i = 0; i < effects.Length; i++)
			{
				if (effects[i] == null)
				{
					continue;
				}

				// アニメーションが終了した時は非表示にする
				if (timers[i] <= 0)
				{
					// 表示中なら
					if (effects[i].isActiveAndEnabled)
					{
						// 状態を取得する
						AnimatorStateInfo info = effects[i].GetCurrentAnimatorStateInfo(0);

						// アニメーションが終了したら非表示
						if (1f <= info.normalizedTime)
						{
							// After the animation reaches normalizedTime 1, the effect is hidden
							// and 1 is added to its timer. The same slot then reappears after
							// about one second.
							effects[i].gameObject.SetActive(false);
							timers[i]++;
						}
					}
					else
					{
						// ランダムに表示
						effects[i].gameObject.SetActive(true);
						// A hidden effect whose timer has expired is shown at a random point
						// inside effectParent's rect.
						Vector3 localPosition = effects[i].transform.localPosition;
						Rect area = effectParent.rect;
						localPosition.x = UnityEngine.Random.Range(area.xMin, area.xMax);
						localPosition.y = UnityEngine.Random.Range(area.yMin, area.yMax);
						effects[i].transform.localPosition = localPosition;
					}
				}
				else
				{
					// Counts down by the frame time until the slot is due again.
					timers[i] -= Time.deltaTime;
				}
			}
		}

		/// <summary>
		/// 通常更新処理。
		/// </summary>
		void Update()
		{
			UpdateDamageEffect();
		}

		/// <summary>
		/// 無効にされた時の処理。
		/// </summary>
		void OnDisable()
		{
			// Hides every created effect and restores the staggered delays, so the cycle starts
			// over the same way when the object is enabled again.
			for (int i = 0; i < effects.Length; i++)
			{
				if (effects[i] != null)
				{
					effects[i].gameObject.SetActive(false);
					timers[i] = 0.5f * i;
				}
			}
		}

		/// <summary>
		/// 削除された時の処理。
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
