/*
 * Displays the assisting friend's card and its optional heart effect. Setup writes the friend's
 * title, name, message and karma, loads the partner circle texture, and toggles the retreat icon
 * and the heart. HeartShow then plays the heart's appear animation, and HeartMove flies the heart
 * to a target and fades it out. The heart references may be unassigned, so Setup and both heart
 * coroutines check for missing parts before using them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

namespace BattleEngine.UI
{
	public class BonusAssist : MonoBehaviour
	{
		/// <summary>
		/// Rich-text template that puts the title in brackets before the player name, each inside
		/// its own colour tag.
		/// </summary>
		private const string NameFormat = "<color=#396900>[{0}]</color><color=#2a2a2a>{1}</color>";
		private const string MessageFormat = "<color=#212105>{0}</color>";
		[SerializeField] private RawImage partner;
		[SerializeField] private Image getawaeIcon;
		[SerializeField] private Animator heartAnimator;
		[SerializeField] private Transform heartTrans;
		[SerializeField] private Image heartIcon;
		[SerializeField] private Text nameText;
		[SerializeField] private Text karma;
		[SerializeField] private Text message;
		[SerializeField, Space(10f)] private RectTransform heartTarget;

		//================================================================================
		//フレンドのデータを表示化する
		public void Setup(FriendPlayer friend)
		{
			nameText.text = string.Format(NameFormat, friend.Data.TitleName, friend.Data.PlayerName);
			message.text = string.Format(MessageFormat, friend.Assist.Message);
			karma.text = friend.Data.Karma.ToString();
			partner.enabled = true;
			partner.texture = BattleManager.Asset.PartnerCircle((int)friend.Data.MainPartner.JobId);
			partner.SetNativeSize();
			getawaeIcon.gameObject.SetActive(friend.Data.IsRetreat);

			if (heartTrans != null)
			{
				heartTrans.gameObject.SetActive(friend.Assist.IsHeart);
			}
		}

		//================================================================================
		//Heart表示
		public IEnumerator HeartShow()
		{
			// Returns at once when the heart animator is missing or not active, so callers can
			// yield on this coroutine without checking.
			if (heartAnimator == null || !heartAnimator.isActiveAndEnabled)
				yield break;
			
			heartAnimator.SetBool("IsShow", true);

			while (true)
			{
				var info = heartAnimator.GetCurrentAnimatorStateInfo(0);
				if (info.IsName("Show"))
				{
					if (1f <= info.normalizedTime)
						break;
				}

				yield return null;
			}
		}

		//================================================================================
		//Heart漂う
		public IEnumerator HeartMove(float time)
		{
			if (heartTrans == null || heartTarget == null)
				yield break;

			// The sequence moves the heart to the target's world position over time, then fades
			// the icon while doubling its scale, both over 0.4 seconds, so the whole run lasts
			// time + 0.4 seconds.
			var tween = DOTween.Sequence();
			tween.Append(heartTrans.DOMove(heartTarget.position, time).SetEase(Ease.InQuad)
			);

			tween.Append(heartIcon.DOFade(0f, 0.4f).SetEase(Ease.OutSine)
			);

			tween.Join(heartTrans.DOScale(Vector3.one * 2f, 0.4f).SetEase(Ease.OutSine)
			);

			while (tween.IsPlaying())
			{
				yield return null;
			}
		}
	}
}
