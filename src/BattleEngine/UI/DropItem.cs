/*
 * Animates one item drop as a per-frame iterator. The item falls with a bounce to local y 0 while
 * drifting to a random x and fading in, plays a shine, optionally fades out, flies to a target
 * while spinning, then grows and fades away. The caller starts it with SetTween and steps it with
 * MoveDrop each frame. When the iterator ends, the object is hidden and the completion callback
 * runs once. Tweens are created on first use with auto-kill off, retargeted and restarted on later
 * drops, and killed in OnDestroy.
 */
using DG.Tweening;
using Nordatro;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BattleEngine.UI
{
	public class DropItem : MonoBehaviour
	{
		/// <summary>
		/// Animator state hashes for the two clips, computed once.
		/// </summary>
		private static int WaitClipHash = Animator.StringToHash("Wait");

		private static int ShineClipHash = Animator.StringToHash("Shine");

		/// <summary>
		/// ShowColor and HideColor differ only in alpha, so the drop fade changes visibility, not
		/// tint; AbsorbColor is a fully transparent white.
		/// </summary>
		private static Color ShowColor = new Color(0.5f, 0.5f, 0.5f, 1f);

		private static Color HideColor = new Color(0.5f, 0.5f, 0.5f, 0f);

		private static Color AbsorbColor = new Color(1f, 1f, 1f, 0f);

		[SerializeField]
		private RectTransform trans;

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private Image image;

		/// <summary>
		/// Non-null while a drop is running, which is what IsActive reports.
		/// </summary>
		private IEnumerator enumerator;

		private Action onComplete;

		private DG.Tweening.Tweener dropFade;

		private DG.Tweening.Tweener dropMoveX;

		private DG.Tweening.Tweener dropMoveY;

		private DG.Tweening.Tweener hideFade;

		private DG.Tweening.Tweener absorbFade;

		private DG.Tweening.Tweener absorbScale;

		public bool IsActive
		{
			get
			{
				return this.enumerator != null;
			}
		}

		public RectTransform rectTransform
		{
			get
			{
				return this.trans;
			}
		}

		public void SetActive(bool value)
		{
			base.gameObject.SetActive(value);
		}

		public bool MoveDrop()
		{
			if (this.enumerator != null)
			{
				// Returns true while the drop still has steps. On the step that finishes, it
				// clears the state, hides the object and fires the callback.
				if (this.enumerator.MoveNext())
				{
					return true;
				}
				this.enumerator = null;
				this.SetActive(false);
				this.CompleteAction();
			}
			return false;
		}

		private void CompleteAction()
		{
			if (this.onComplete != null)
			{
				this.onComplete();
				this.onComplete = null;
			}
		}

		public bool SetTween(Vector3 start, float scale, float speed, Rect rect, Vector3 target, Action action)
		{
			// A drop that is already running is left alone, and the new action is invoked at once
			// so the caller's callback still runs.
			if (this.enumerator == null)
			{
				this.onComplete = action;
				this.enumerator = this.Tween(start, scale, speed, rect, target);
				// The first step runs now, so the setup happens within this call.
				return this.MoveDrop();
			}
			if (action != null)
			{
				action();
			}
			return false;
		}

		private IEnumerator Tween(Vector3 start, float scale, float speed, Rect rect, Vector3 target)
		{
			this.SetActive(true);
			this.image.enabled = true;
			this.trans.localPosition = start;
			this.trans.localScale = Vector3.one * scale;
			this.trans.localRotation = Quaternion.identity;
			// The pivot is bottom-centre while the item falls and switches to centre before it
			// spins.
			this.trans.pivot = new Vector2(0.5f, 0f);
			this.animator.Play(DropItem.WaitClipHash, 0, 0f);
			// Horizontal drift is limited to the start's distance from y 0 and clamped to rect.
			// Example: start (100, -40) with rect x from -200 to 120 gives a range of 40 and a
			// landing x picked between 60 and 120.
			float range = Mathf.Abs(start.y);
			float min = Mathf.Max(rect.xMin, start.x - range);
			float max = Mathf.Min(rect.xMax, start.x + range);
			float posX = UnityEngine.Random.Range(min, max);
			if (this.dropFade == null)
			{
				// Created with a placeholder end colour; every drop then resets it to go from
				// transparent grey to opaque grey over 0.2 s.
				this.dropFade = this.image.DOColor(Color.white, 0.2f);
				this.dropFade.SetAutoKill(false);
			}
			this.dropFade.ChangeValues(DropItem.HideColor, DropItem.ShowColor, -1f);
			this.dropFade.Restart(true);
			if (this.dropMoveY == null)
			{
				this.dropMoveY = this.trans.DOLocalMoveY(0f, 1f, false);
				this.dropMoveY.SetEase(Curve.DropBoundEase);
				this.dropMoveY.SetAutoKill(false);
			}
			else
			{
				// Reuse only moves the start; the end stays at local y 0 over 1 s.
				this.dropMoveY.ChangeStartValue(start, -1f);
				this.dropMoveY.Restart(true);
			}
			if (this.dropMoveX == null)
			{
				this.dropMoveX = this.trans.DOLocalMoveX(posX, 1f, false);
				this.dropMoveX.SetAutoKill(false);
			}
			else
			{
				Vector3 endValue = start;
				endValue.x = posX;
				// With snapStartValue true, the start is re-read from the current position, so
				// only the x target changes.
				this.dropMoveX.ChangeEndValue(endValue, true);
				this.dropMoveX.Restart(true);
			}
			// Waits until the fall, drift and fade have all finished.
			while (this.dropMoveY.IsPlaying() || this.dropMoveX.IsPlaying() || this.dropFade.IsPlaying())
			{
				yield return null;
			}
			this.animator.Play(DropItem.ShineClipHash, 0, 0f);
			AnimatorStateInfo animInfo;
			// Yields before the first check so the animator has updated into Shine; the loop ends
			// once it leaves that state.
			do
			{
				yield return null;
				animInfo = this.animator.GetCurrentAnimatorStateInfo(0);
			}
			while (animInfo.IsName("Shine"));
			this.trans.pivot = new Vector2(0.5f, 0.5f);
			// With simple drops on, the image fades out over 0.16 s and is then disabled, which
			// also stops the spin below.
			if (BattleManager.Data.Basic.SimpleDrop)
			{
				if (this.hideFade == null)
				{
					this.hideFade = this.image.DOColor(new Color(0.5f, 0.5f, 0.5f, 0f), 0.16f);
					this.hideFade.SetAutoKill(false);
					this.hideFade.OnComplete(delegate
					{
						this.image.enabled = false;
					});
				}
				else
				{
					this.hideFade.Restart(true);
				}
			}
			float delta = 0f;
			while (true)
			{
				// Moves toward target at speed units per second until within 20 units, with each
				// step capped at the remaining distance. Example: speed 1000 at 0.016 s per frame
				// moves 16 units per step.
				delta = Vector3.Distance(this.trans.localPosition, target);
				if (delta < 20f)
				{
					break;
				}
				delta = Mathf.Min(delta, speed * Time.deltaTime);
				Vector3 direction = target - this.trans.localPosition;
				direction = direction.normalized;
				this.trans.localPosition += direction * delta;
				if (this.image.enabled)
				{
					// Spins clockwise at one full turn per second, only while the image is shown.
					this.trans.Rotate(0f, 0f, -360f * Time.deltaTime);
				}
				yield return null;
			}
			// Gives a hide fade that is still running one more frame; it does not wait for the
			// fade to finish.
			if (this.hideFade != null && this.hideFade.IsPlaying())
			{
				yield return null;
			}
			if (this.absorbFade == null)
			{
				this.absorbFade = this.image.DOColor(Color.white, 0.1f);
				this.absorbFade.SetAutoKill(false);
			}
			// With snapStartValue true, the fade starts from the current colour each time and ends
			// as transparent white over 0.1 s.
			this.absorbFade.ChangeEndValue(DropItem.AbsorbColor, true);
			this.absorbFade.Restart(true);
			if (this.absorbScale == null)
			{
				// Grows to 1.5 times the scale the item has at this point.
				this.absorbScale = this.trans.DOScale(this.trans.localScale * 1.5f, 0.1f);
				this.absorbScale.SetAutoKill(false);
			}
			else
			{
				this.absorbScale.ChangeEndValue(this.trans.localScale * 1.5f, true);
				this.absorbScale.Restart(true);
			}
			while (this.absorbScale.IsPlaying() || this.absorbFade.IsPlaying())
			{
				if (this.image.enabled)
				{
					this.trans.Rotate(0f, 0f, -360f * Time.deltaTime);
				}
				yield return null;
			}
			yield break;
		}

		private void OnDestroy()
		{
			// Each tween is killed here because none are auto-killed; the pending callback is
			// dropped without being called.
			if (this.dropFade != null)
			{
				this.dropFade.Kill(false);
				this.dropFade = null;
			}
			if (this.dropMoveX != null)
			{
				this.dropMoveX.Kill(false);
				this.dropMoveX = null;
			}
			if (this.dropMoveY != null)
			{
				this.dropMoveY.Kill(false);
				this.dropMoveY = null;
			}
			if (this.hideFade != null)
			{
				this.hideFade.Kill(false);
				this.hideFade = null;
			}
			if (this.absorbFade != null)
			{
				this.absorbFade.Kill(false);
				this.absorbFade = null;
			}
			if (this.absorbScale != null)
			{
				this.absorbScale.Kill(false);
				this.absorbScale = null;
			}
			this.enumerator = null;
			this.onComplete = null;
		}
	}
}
