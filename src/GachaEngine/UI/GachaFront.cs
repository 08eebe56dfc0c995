/*
 * Exposes the scene's front-layer panels to other code and runs a full-screen black filter used
 * for fades. BlackFadeIn and BlackFadeOut share one tween field. Each cancels a fade still running
 * before starting its own, and the field is cleared when a fade ends, so at most one fade drives
 * the filter's alpha.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GachaEngine.UI
{
	public class GachaFront : MonoBehaviour
	{
		// Scene View
		[SerializeField]
		private GachaMenu gachaMenu;

		[SerializeField]
		private GachaConfirm confirm;

		[SerializeField]
		private GachaBonus bonus;

		[SerializeField]
		private TicketList ticketList;

		[SerializeField]
		private TicketConfirm ticketConfirm;

		[SerializeField]
		private SpellResult spellResult;

		[SerializeField]
		private SlotList slotList;

		[SerializeField]
		private SlotResult slotResult;

		[SerializeField]
		private SlotDetail slotDetail;

		[SerializeField]
		private PopupConfirm popupConfirm;

		[SerializeField]
		private Image blackFilter;

		/// <summary>
		/// Running fade, or null when none is running.
		/// </summary>
		private LTDescr tween;

		public GachaMenu Menu { get { return this.gachaMenu; } }

		public GachaConfirm Confirm { get { return this.confirm; } }

		public GachaBonus Bonus { get { return this.bonus; } }

		public TicketList TicketList { get { return this.ticketList; } }

		public TicketConfirm TicketConfirm { get { return this.ticketConfirm; } }

		public SpellResult SpellResult { get { return this.spellResult; } }

		public SlotList SlotList { get { return this.slotList; } }

		public SlotResult SlotResult { get { return this.slotResult; } }

		public SlotDetail SlotDetail { get { return this.slotDetail; } }

		public PopupConfirm PopupConfirm { get { return this.popupConfirm; } }

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void BlackFadeIn(float time, Action onComplete)
		{
			if (this.tween != null) {
				LeanTween.cancel(this.tween.uniqueId);
			}

			this.blackFilter.gameObject.SetActive(true);

			this.tween = LeanTween.alpha(this.blackFilter, 1f, time);
			this.tween.setOnComplete(() => {
				this.tween = null;

				if (onComplete != null) {
					onComplete();
				}
			});
		}

		public void BlackFadeOut(float time, Action onComplete)
		{
			if (this.tween != null) {
				LeanTween.cancel(this.tween.uniqueId);
			}

			this.blackFilter.gameObject.SetActive(true);

			// The filter object stays active after this fade ends; only its alpha reaches 0.
			this.tween = LeanTween.alpha(this.blackFilter, 0f, time);
			this.tween.setOnComplete(() => {
				this.tween = null;

				if (onComplete != null) {
					onComplete();
				}
			});
		}

		/// <summary>
		/// Alpha is reset to 0 whatever the value, so showing the filter here leaves it transparent
		/// and a later BlackFadeIn starts from clear.
		/// </summary>
		public void SetBlackFilter(bool value)
		{
			Color color = this.blackFilter.color;
			color.a = 0f;
			this.blackFilter.color = color;

			this.blackFilter.gameObject.SetActive(value);
		}
	}
}
