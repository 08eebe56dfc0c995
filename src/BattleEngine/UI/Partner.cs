/*
 * Holds one partner's battle panel. Setup stores the Player and fills the element icon, thumbnail,
 * HP gauge, LP and revive cost. It then sets the starting wait gauge and down state, and shows the
 * panel. Later calls update parts in place: SetDown swaps the status area for the broken one,
 * MoveMain raises the panel while the partner is main, ShowLpMinus plays a one-shot LP-loss popup,
 * and Reset blanks the parts.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

namespace BattleEngine.UI
{
	public class Partner : MonoBehaviour
	{	
		[SerializeField] private PartnerHP hitPoint;
		[SerializeField] private PartnerThumbnail thumbnail;
		[SerializeField] private PartnerBurnup burnup;
		[SerializeField, Space(5f)] private Animator lpMinus;
		[SerializeField] private Image waitFilter;
		[SerializeField] private Image elementIcon;
		[SerializeField] private Image seoulIcon;
		[SerializeField] private Image nextIcon;
		[SerializeField] private Image downLabel;
		[SerializeField] private Image lostLabel;
		[SerializeField] private Text seoulCost;
		[SerializeField] private GameObject status;
		[SerializeField] private GameObject broken;
		[SerializeField] private GameObject mez;
		/// <summary>
		/// Running LP popup coroutine. It is non-null while the popup plays, which keeps
		/// ShowLpMinus from starting a second one.
		/// </summary>
		private IEnumerator popLpMinus;
		/// <summary>
		/// Current vertical move tween, cleared when it completes or is replaced.
		/// </summary>
		private Tween moveTween;
		private Player player;

		public Player Player { get { return player; } }
		public PartnerHP HP { get { return hitPoint; } }
		public PartnerBurnup Burnup { get { return burnup; } }
		public PartnerThumbnail Thumbnail { get { return thumbnail; } }

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		//================================================================================
		//ゲージロード
		public void Setup(Player player)
		{
			this.player = player;

			//属性
			var elementId = (int)player.Data.Weapon.Data.ElementId;
			elementIcon.sprite = Nordatro.UI.IconAtlas.ElementIcon(elementId);
			elementIcon.SetNativeSize();

			thumbnail.Setup(player);
			hitPoint.SetMaximum((int)player.Data.Weapon.Data.HpMax);
			// Passes -1, which PartnerHP clamps to 0; for a negative value it leaves the warning
			// and danger icons as they are.
			hitPoint.SetCurrent(-1);
			burnup.SetLp(player.Data.Weapon.Data.Lp);

			//蘇生アイコン
			if (player.Data.Blaze != null)
			{
				seoulCost.text = player.Data.Blaze.Cost.ToString();
			}
			else
			{
				seoulIcon.gameObject.SetActive(false);
			}

			//初期ウェイト
			var waitRate = player.Data.Wait.ProgressRate;
			player.UIPartner.SetWait(1f - waitRate);

			SetDown(player.Data.Weapon.Data.HpEmpty, player.Data.Weapon.Data.LpEmpty);
			SetActive(true);
		}

		//================================================================================
		//気絶
		public void SetDown(bool value, bool isLost)
		{
			broken.SetActive(value);
			status.SetActive(!value);

			// Only the down case touches the wait gauge, burnup, mez and labels; passing false
			// just swaps the two areas back.
			if (value)
			{
				SetWait(0f);
				burnup.SetActive(false);
				mez.SetActive(false);
				// isLost picks the label: the lost label when true, otherwise the down label.
				downLabel.gameObject.SetActive(!isLost);
				lostLabel.gameObject.SetActive(isLost);
			}
		}

		//================================================================================
		//混乱
		public void SetMez(bool value)
		{
			if (mez.activeSelf != value)
			{
				mez.SetActive(value);
			}
		}

		//================================================================================
		//Next表示
		public void SetNext(bool value)
		{
			nextIcon.gameObject.SetActive(value);
		}

		//================================================================================
		//ゲージセット
		public void SetWait(float value)
		{
			waitFilter.fillAmount = value;
		}

		//================================================================================
		//移動
		public void MoveMain(bool isMain)
		{
			const float Move = 14f;
			var moveValue = isMain ? Move : 0f;
			// A main partner rises 14 units over 0.1 seconds; any other partner returns to 0.
			MovePosition(moveValue, 0.1f);
		}

		private void MovePosition(float move, float time)
		{
			if (moveTween != null)
			{
				// Kills the old tween without completing it, so the new move starts from wherever
				// the panel is now.
				moveTween.Kill(false);
				moveTween = null;
			}

			if (0f < time)
			{
				moveTween = transform.DOLocalMoveY(move, time).OnComplete(() => moveTween = null);
			}
			else
			{
				var p = transform.localPosition;
				p.y = move;
				transform.localPosition = p;
			}
		}

		//================================================================================
		//LP表示
		public void ShowLpMinus()
		{
			if (popLpMinus == null)
			{
				popLpMinus = PopLpMinus();
				StartCoroutine(popLpMinus);
			}
		}

		private IEnumerator PopLpMinus()
		{
			lpMinus.gameObject.SetActive(true);
			AnimatorStateInfo info;

			do
			{
				yield return null;
				info = lpMinus.GetCurrentAnimatorStateInfo(0);
			}
			while (info.normalizedTime < 1f);

			lpMinus.gameObject.SetActive(false);
			popLpMinus = null;
		}

		//================================================================================
		//初期化
		public void Reset()
		{
			hitPoint.Reset();
			burnup.SetActive(false);
			mez.SetActive(false);
			lpMinus.gameObject.SetActive(false);
			SetWait(0f);
			// A zero time snaps the panel to its base height without a tween.
			MovePosition(0f, 0f);
		}
	}
}
