/*
 * Draws one soul card in the job list. Setup fills level, name, skill count, class, rank icons and
 * deck badges from a user job, shows a remove slot for null, and resets the stand portrait to
 * loading. SetTexture then shows the portrait once it is available. SetType picks which single
 * stat row is visible and how the deck badges are spaced.
 */
using System;
using DG.Tweening;
using Nordatro;
using Nordatro.Sort;
using Nordatro.UI;
using Model;
using UnityEngine;
using UnityEngine.UI;

namespace Note.UI
{
	public class JobParts : MonoBehaviour
	{
		[SerializeField, Header("ソウル情報")] private Text levelText = null;
		[SerializeField] private Text nameText = null;
		[SerializeField] private Text skillCount = null;
		[SerializeField] private Image classIcon = null;
		[SerializeField] private Image[] elementRanks = null;
		[SerializeField] private Image[] typeRanks = null;
		[SerializeField] private RawImage standImage = null;
		[SerializeField] private GameObject standLoading = null;
		[SerializeField] private Sprite[] classIcons = null;

		[SerializeField, Header("ステータス表示切り替え用")] private GameObject levelObject = null;
		[SerializeField] private GameObject nameObject = null;
		[SerializeField] private GameObject classObject = null;
		[SerializeField] private GameObject skillObject = null;
		[SerializeField] private GameObject elementObject = null;
		[SerializeField] private GameObject type1Object = null;
		[SerializeField] private GameObject type2Object = null;
		[SerializeField] private GameObject[] deckSequences = null;
		[SerializeField, Header("その他")] private GameObject soulObject = null;
		[SerializeField] private GameObject removeObject = null;
		[SerializeField] private HorizontalReverseLayoutGroup deckLayout = null;
		[SerializeField] private UIDragScrollView dragView = null;
		[SerializeField] private UIDragRect dragRect = null;
		/// <summary>
		/// 立ち絵画像用のトゥイーン
		/// </summary>
		private Tween standTween = null;

		public Action onClick = null;
		public Action onLongPress = null;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Setup(UserJob userJob)
		{
			// A null job turns the card into the remove option; the soul fields keep whatever they
			// showed before.
			if (userJob == null)
			{
				soulObject.SetActive(false);
				removeObject.SetActive(true);
				return;
			}

			Job job = userJob.TryGetJob();
			
			soulObject.SetActive(true);
			removeObject.SetActive(false);
			// Disabling standImage re-arms SetTexture, which returns early while the image is
			// enabled.
			standImage.enabled = false;
			standImage.texture = null;
			standLoading.SetActive(true);

			// Shown as level over maximum, for example 12/50.
			levelText.text = userJob.level + "/" + job.max_level;
			nameText.text = job.name;
			skillCount.text = job.job_skills.Length.ToString();
			int jobClassIndex = job.rarity - 1;
			// Rarity 1 picks the first class icon; rarities outside the array are clamped to its
			// first or last icon.
			classIcon.sprite = classIcons[Mathf.Clamp(jobClassIndex, 0, classIcons.Length - 1)];
			classIcon.SetNativeSize();
			// Element and weapon-type ids are 1-based, so icon i shows id i+1. A rank for which
			// IconAtlas returns no sprite hides that icon instead of drawing a blank.
			for (int i = 0; i < elementRanks.Length; i++)
			{
				var rank = job.GetElementAbilityRank(i + 1);
				elementRanks[i].sprite = IconAtlas.ParameterRank(rank);
				elementRanks[i].enabled = elementRanks[i].sprite != null;
				if (elementRanks[i].enabled)
				{
					elementRanks[i].SetNativeSize();
				}
			}
			for (int i = 0; i < typeRanks.Length; i++)
			{
				var rank = job.GetWeaponTypeAbilityRank(i + 1);
				typeRanks[i].sprite = IconAtlas.ParameterRank(rank);
				typeRanks[i].enabled = typeRanks[i].sprite != null;
				if (typeRanks[i].enabled)
				{
					typeRanks[i].SetNativeSize();
				}
			}

			bool exists = false;
			// Badge i lights when user_deck_sequences contains deck number i+1, so one soul can
			// show several badges.
			for (int i = 0; i < deckSequences.Length; i++)
			{
				// ソウルの位置(デッキ番号)
				exists = Array.Exists(userJob.user_deck_sequences, (seq) => seq == (i + 1));
				deckSequences[i].SetActive(exists);
			}
		}

		/// <summary>
		/// 立ち絵をセットする
		/// </summary>
		/// <param name="texture">ソウルのテクスチャ</param>
		/// <returns>既に描画済みであるか</returns>
		public bool SetTexture(Texture2D texture, bool tween = true)
		{
			// 一度取得出来てればそれを表示する
			if (standImage.enabled) return true;

			// Returns true when a portrait is already shown or the texture is not null, and false
			// so the caller retries; the optional fade runs 0.3 s from alpha 0.
			standImage.texture = texture;
			if (standImage.texture != null)
			{
				standImage.enabled = true;
				standImage.SetNativeSize();

				standLoading.SetActive(false);

				if (tween)
				{
					standImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
					if (standTween == null)
					{
						standTween = standImage.DOFade(1.0f, 0.3f).SetAutoKill(false);
					}
					else
					{
						standTween.Restart();
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Every stat row is hidden first so at most one stays on. NoConditions shows none and
		/// packs the badges tighter (no padding, spacing -5). Other modes use padding 15 and
		/// spacing -20, and a mode not in the switch shows no row but keeps that wider layout.
		/// </summary>
		public void SetType(JobView type)
		{
			levelObject.SetActive(false);
			nameObject.SetActive(false);
			classObject.SetActive(false);
			skillObject.SetActive(false);
			elementObject.SetActive(false);
			type1Object.SetActive(false);
			type2Object.SetActive(false);

			if(type == JobView.NoConditions)
			{
				deckLayout.padding = new RectOffset(0, 0, 0, 0);
				deckLayout.spacing = -5.0f;
				return;
			}
			else
			{
				deckLayout.padding = new RectOffset(15, 15, 0, 0);
				deckLayout.spacing = -20.0f;
			}

			switch(type)
			{
				case JobView.Level: levelObject.SetActive(true); break;
				case JobView.Class: classObject.SetActive(true); break;
				case JobView.Skill: skillObject.SetActive(true); break;
				case JobView.Element: elementObject.SetActive(true); break;
				case JobView.Type1: type1Object.SetActive(true); break;
				case JobView.Type2: type2Object.SetActive(true); break;
				case JobView.Name: nameObject.SetActive(true); break;
			}
		}

		public void SetScrollView(UIScrollView scrollView)
		{
			dragView.scrollView = scrollView;
		}

		public void SetScrollRect(UIScrollRect scrollRect)
		{
			dragRect.uiScrollRect = scrollRect;
		}

		public void OnClickAction()
		{
			if (onClick != null) onClick();
		}

		public void OnLongPressAction()
		{
			if (onLongPress != null) onLongPress();
		}

		private void OnDestroy()
		{
			// The fade tween has auto-kill off, so it is killed here explicitly.
			if (standTween != null)
			{
				standTween.Kill();
				standTween = null;
			}
		}
	}
}
