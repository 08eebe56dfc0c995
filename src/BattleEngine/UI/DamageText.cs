/*
 * A floating damage number or icon that rises 20 units and fades in over 0.8 seconds, then hides
 * itself. Its three tweens are built on the first play with auto-kill off, reused by restarting on
 * later plays, and killed in OnDestroy. The move tween's completion calls Despawn.
 */
using DG.Tweening;
using Nordatro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class DamageText : MonoBehaviour
	{
		private const float TweenTime = 0.8f;

		[SerializeField]
		private RectTransform uiRect;

		[SerializeField]
		private Text uiText;

		[SerializeField]
		private Image uiImage;

		[SerializeField]
		private GameObject critical;

		private DG.Tweening.Tweener moveTween;

		private DG.Tweening.Tweener textTween;

		private DG.Tweening.Tweener imageTween;

		public RectTransform trans
		{
			get
			{
				return this.uiRect;
			}
		}

		public Text text
		{
			get
			{
				return this.uiText;
			}
		}

		public Image image
		{
			get
			{
				return this.uiImage;
			}
		}

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		public void EnableCritical(bool value)
		{
			// The critical marker is optional; a missing reference is simply ignored.
			if (this.critical != null)
			{
				this.critical.SetActive(value);
			}
		}

		public void PlayTween(Vector3 pos, float scale)
		{
			this.trans.localScale = Vector3.one * scale;
			if (this.moveTween == null)
			{
				// Anchors both corners at the bottom centre, so pos is measured from that point.
				this.trans.anchorMax = new Vector2(0.5f, 0f);
				this.trans.anchorMin = this.trans.anchorMax;
				this.trans.anchoredPosition3D = pos;
				pos.y += 20f;
				// Example: pos (10, 50, 0) tweens to (10, 70, 0).
				this.moveTween = this.trans.DOAnchorPos3D(pos, 0.8f, false);
				this.moveTween.SetEase(Curve.SpawnMoveEase);
				this.moveTween.OnComplete(new DG.Tweening.TweenCallback(this.Despawn));
				// Kept alive after finishing so that later plays can restart it instead of
				// building a new tween.
				this.moveTween.SetAutoKill(false);
			}
			else
			{
				Vector3 endValue = pos;
				endValue.y += 20f;
				// On reuse, the new start and end values are swapped in, with -1 keeping the
				// original 0.8 s duration, and the tween then restarts.
				this.moveTween.ChangeValues(pos, endValue, -1f).Restart(true);
			}
			if (this.uiText != null)
			{
				if (this.textTween == null)
				{
					// Alpha starts at 0 so the fade has a visible start; later restarts return to
					// this recorded start value.
					this.text.color = new Color(1f, 1f, 1f, 0f);
					this.textTween = this.text.DOFade(1f, 0.8f);
					this.textTween.SetEase(Curve.SpawnAlphaEase);
					this.textTween.SetAutoKill(false);
				}
				else
				{
					this.textTween.Restart(true);
				}
			}
			if (this.uiImage != null)
			{
				if (this.imageTween == null)
				{
					// Same fade-in as the text, applied to the image when one is set.
					this.image.color = new Color(1f, 1f, 1f, 0f);
					this.imageTween = this.image.DOFade(1f, 0.8f);
					this.imageTween.SetEase(Curve.SpawnAlphaEase);
					this.imageTween.SetAutoKill(false);
				}
				else
				{
					this.imageTween.Restart(true);
				}
			}
		}

		public void Despawn()
		{
			this.gameObject.SetActive(false);
		}

		private void Reset()
		{
			// Reset is the editor callback; it fills the references from components on the same
			// object.
			this.uiRect = base.GetComponent<RectTransform>();
			this.uiText = base.GetComponent<Text>();
			this.uiImage = base.GetComponent<Image>();
		}

		private void OnDestroy()
		{
			// Because these tweens are not auto-killed, they are killed here so they stop touching
			// destroyed objects.
			if (this.moveTween != null)
			{
				this.moveTween.Kill(false);
				this.moveTween = null;
			}
			if (this.textTween != null)
			{
				this.textTween.Kill(false);
				this.textTween = null;
			}
			if (this.imageTween != null)
			{
				this.imageTween.Kill(false);
				this.imageTween = null;
			}
			this.uiRect = null;
			this.uiText = null;
			this.uiImage = null;
		}
	}
}
