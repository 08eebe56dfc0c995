/*
 * Builds and plays a looping preview of a weapon's attack motion inside a stage frame. Make
 * replaces any earlier fighter with a fresh clone, binds it to the loaded atlases, draws it just
 * above the parent canvas and leaves it hidden. Play then shows it and cycles forever, so the
 * caller has to stop the coroutine. ShowFlame and HideFlame tween the stage height and the mask
 * alpha together.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Nordatro;
using SmoothMoves;
using UnityEngine.UI;
using BattleEngine.UI;

namespace WeaponStatus.UI {
	public class Motion : MonoBehaviour {
		[SerializeField]
		private Prefab prefab;
		[SerializeField]
		private RectTransform stage;
		[SerializeField]
		private Image[] masks;

		private Fighter fighter;

		private int weaponId;

		public void SetActive(bool value)
		{
			gameObject.SetActive (value);
			if (!value)
			{
				// Collapsing the stage and clearing the masks leaves them at the values ShowFlame
				// starts from.
				stage.localScale = new Vector3(1.0f,0.0f,1.0f);
				foreach (var mask in masks)
				{
					mask.color = new Color (0.0f,0.0f,0.0f,0.0f);
				}
			}
		}

		public void Make(Model.Weapon weapon)
		{
			if (fighter != null)
			{
				Destroy (fighter.gameObject);
			}
			weaponId = weapon.id;
			var motion = prefab.CloneAsChildren(stage);
			motion.transform.localScale = Vector3.one;
			motion.transform.localPosition = new Vector3(240.0f,50.0f,0.0f);

			var asset = StatusManager.Asset;
			var bone = motion.GetComponent<FighterBone>();
			// TriggerEvent is the animation event callback, through which attack voice tags reach
			// WeaponVoice.
			bone.Setup(asset.MotionObject(),asset.PartnerAtlas(),asset.WeaponAtlas(),TriggerEvent,null);
			motion.SetLayerRecursively(this.gameObject.layer);

			// CanvasのSortingOrderを、Rendererに設定する.
			var canvas = base.GetComponentInParent<Canvas>();
			var renderer = bone.Renderer;
			renderer.sortingLayerID = canvas.sortingLayerID;
			// Adding one makes the renderer sort after the canvas it sits in.
			renderer.sortingOrder = canvas.sortingOrder + 1;

			fighter = motion.GetComponent<Fighter>();
			fighter.SetBoundsSize ();
			fighter.SetAttackSpeed ((float)weapon.motion_speed,(float)weapon.motion_speed2,(float)weapon.motion_speed3);
			fighter.Transform.localPosition = new Vector3(210.0f,-130.0f,0.0f);
			fighter.SetScale (0.7f);

			fighter.SetActive (false);
		}

		private void TriggerEvent(UserTriggerEvent trigger)
		{
			// Only the first comma-separated field is compared, ignoring case; any tag other than
			// the three names plays nothing.
			string[] strs = trigger.tag.Split(new char[]{',' });
			if (strs.Length == 0)
			{
				return;
			}
			int signal  = 0;
			if (string.Compare("SM_AtkVo1",strs[0],true) == 0)
			{
				signal  = 11;
			}else if (string.Compare("SM_AtkVo2",strs[0],true) == 0)
			{
				signal  = 12;
			}else if (string.Compare("SM_AtkVo3",strs[0],true) == 0)
			{
				signal  = 13;
			}
			if (0 < signal)
			{
				WeaponVoice.Play(weaponId,signal);
			}
		}

		public IEnumerator Play()
		{
			if (fighter == null)
			{
				yield break;
			}
			fighter.SetActive (true);
			fighter.PlaySetup ();
			fighter.PlayWait (true);
			// Attacks start only once the fighter reports its wait motion as playing.
			while (!fighter.IsPlayingWait())
			{
				yield return null;
			}
			int count = 1;
			while(true)
			{
				// Example cycle: attacks 1, 2 and 3 each run until they finish. Then at count 4
				// the guard and the wait each hold for one second before count returns to 1.
				if (3 < count)
				{
					fighter.PlayGuard(false);
					// realtimeSinceStartup ignores Time.timeScale, so these pauses last one real
					// second even when game time is scaled.
					float wait = Time.realtimeSinceStartup + 1.0f;
					while(Time.realtimeSinceStartup < wait)
					{
						yield return null;
					}
					fighter.PlayWait(false);
					wait = Time.realtimeSinceStartup + 1.0f;
					while(Time.realtimeSinceStartup < wait)
					{
						yield return null;
					}
					count = 1;
				}else
				{
					fighter.PlayAttack(count,false);
					while(fighter.IsPlayingAttack(count))
					{
						yield return null;
					}
					count++;
				}
			}
		}

		public Tween HideFlame()
		{
			if (fighter != null)
			{
				fighter.PlayWait(false);
				fighter.HideAlphaTween ();
			}
			DG.Tweening.Sequence sequence = DOTween.Sequence();
			sequence.Append(stage.DOScaleY(0.0f,0.3f).SetEase(Ease.InCubic));
			foreach (var mask in masks)
			{
				sequence.Join(mask.DOFade(0.0f,0.3f));
			}
			return sequence.Play ();
		}

		public Tween ShowFlame()
		{
			DG.Tweening.Sequence sequence = DOTween.Sequence();
			sequence.Append(stage.DOScaleY(1.0f,0.3f).SetEase(Ease.OutCubic));
			foreach (var mask in masks)
			{
				sequence.Join(mask.DOFade(1.0f,0.3f));
			}
			return sequence.Play ();
		}

		public void OnBack()
		{
			StatusManager.State.SendEvent (Task.EventKey.Status);
		}
	}
}
