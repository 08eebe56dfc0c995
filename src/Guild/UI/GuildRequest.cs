/*
 * Runs a dialog with a request panel and a plan-type picker, each with an Animator, for choosing a
 * plan condition and submitting it. Setup makes only the request panel active and calls Refresh.
 * Refresh shows the chosen plan name and, when MyGuild has a waiting invite entry, the local time
 * of that entry's last update. Panels open and close through the IsHide bool and the Show state.
 * Update switches off each panel whose Hide state has finished, and then the whole dialog once
 * both panels are off. Confirming in the select dialog sets PortalState to Submit.
 */
namespace Guild.UI
{
	using Nordatro;
	using System;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ギルド申請の条件設定画面
	/// </summary>
	public class GuildRequest : MonoBehaviour
	{
		[SerializeField]
		private Animator requestAnimator = null;

		[SerializeField]
		private Animator planTypeAnimator = null;

		[SerializeField]
		private Text planTypeText = null;

		/// <summary>
		/// Stays hidden unless MyGuild has a guild_invite_waiting_user entry.
		/// </summary>
		[SerializeField]
		private Text writeTime = null;

		/// <summary>
		/// アニメーターのステート情報
		/// </summary>
		private AnimatorStateInfo info;

		/// <summary>
		/// アニメーターの表示中フラグ
		/// </summary>
		private bool opened;

		public void SetActive(bool value)
		{
			this.gameObject.SetActive(value);
		}

		/// <summary>
		/// Both panels are checked every frame, and the dialog switches itself off once neither is
		/// active.
		/// </summary>
		void Update()
		{
			// フラグクリア
			this.opened = false;

			this.opened |= this.CloseAnimator(this.planTypeAnimator);
			this.opened |= this.CloseAnimator(this.requestAnimator);

			if (!this.opened)
			{
				this.SetActive(false);
			}
		}

		/// <summary>
		/// アニメーターの有効状態を確認して、非表示なら隠す。
		/// </summary>
		/// <param name="animator"></param>
		/// <returns></returns>
		bool CloseAnimator(Animator animator)
		{
			// アクティブなら
			if (animator.isActiveAndEnabled)
			{
				// ステート情報を更新
				this.info = animator.GetCurrentAnimatorStateInfo(0);

				// 現在のアニメーションを確認 Hide / 前進し終わったら
				if (info.IsName("Hide") && 1f <= info.normalizedTime)
				{
					// 非表示にする
					animator.gameObject.SetActive(false);
				}
			}

			// アクティブ状態で返す
			return animator.gameObject.activeSelf;
		}

		public void Setup()
		{
			this.requestAnimator.gameObject.SetActive(true);
			this.planTypeAnimator.gameObject.SetActive(false);

			this.Refresh();
		}

		/// <summary>
		/// Setup and SelectPlanType call this after changing the state it reads.
		/// </summary>
		void Refresh()
		{
			int planType = GuildManager.State.GuildPlanType;

			this.planTypeText.text = GuildManager.Data.GetGuildPlanName(planType);
			
			// 募集時刻を確認
			Model.MyGuild myGuild = GuildManager.Data.MyGuild;

			// 参加申請の対象があれば
			if (myGuild.guild_invite_waiting_user != null)
			{
				// 表示
				this.writeTime.gameObject.SetActive(true);

				// int の UTC時刻がagoとかで正しく計算できてないので、こっちで実装する
				int updatedTime = myGuild.guild_invite_waiting_user.updated_time;
				// EpochAddSeconds turns updated_time into a DateTime counted from the epoch, and
				// ConvertCurrent converts it to local time. In the format, M, d, H and m are not
				// zero-padded, so single-digit values stay one digit.
				DateTime dateTime = updatedTime.EpochAddSeconds().ConvertCurrent();
				const string format = "最新の書き込みは<color=#ff5500>{0}</color>です。";
				this.writeTime.text = string.Format(format, dateTime.ToString("yyyy年M月d日 H時m分"));
			}
			else
			{
				// 非表示
				this.writeTime.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// アニメーターを引数に与えて、隠す設定を送る
		/// </summary>
		/// <param name="animator"></param>
		public void HideAnimator(Animator animator)
		{
			// A panel that is already inactive is skipped, so hiding a closed panel does nothing.
			if (animator.isActiveAndEnabled)
			{
				animator.SetBool("IsHide", true);
			}
		}

		/// <summary>
		/// アニメーターを引数に与えて、表示する設定を送る
		/// </summary>
		/// <param name="animator"></param>
		public void ShowAnimator(Animator animator)
		{
			// アクティブ状態にする
			animator.gameObject.SetActive(true);

			if (animator.isActiveAndEnabled)
			{
				animator.SetBool("IsHide", false);
				// Play restarts the Show state even on a panel that was partway through hiding.
				animator.Play("Show");
			}
		}

		private void AllClose()
		{
			this.HideAnimator(this.planTypeAnimator);
			this.HideAnimator(this.requestAnimator);
		}

		/// <summary>
		/// Returns false when it only closed the plan picker and reopened the request panel.
		/// Otherwise it returns true, while the request panel's Hide animation may still be
		/// running.
		/// </summary>
		public bool Close()
		{
			// プラン選択中なら、そっちを閉じる
			if (this.planTypeAnimator.isActiveAndEnabled)
			{
				this.HideAnimator(this.planTypeAnimator);
				this.ShowAnimator(this.requestAnimator);
				return false;
			}

			// リクエスト開いているなら、閉じる
			if (this.requestAnimator.isActiveAndEnabled)
			{
				this.HideAnimator(this.requestAnimator);
			}

			// 何も表示されていない
			return true;
		}

		public void ShowPlanType()
		{
			this.ShowAnimator(this.planTypeAnimator);
			this.HideAnimator(this.requestAnimator);
		}

		/// <summary>
		/// The two calls act on different animators and only set parameters, so their order here
		/// does not change the result.
		/// </summary>
		public void SelectPlanType( int type )
		{
			this.ShowAnimator(this.requestAnimator);
			this.HideAnimator(this.planTypeAnimator);

			GuildManager.State.GuildPlanType = type;

			this.Refresh();
		}

		/// <summary>
		/// Asks the user to confirm, and SelectRequest receives the answer.
		/// </summary>
		public void OnRequest()
		{
			SceneFront.TryShowSelect("この条件で書き込みますか？", string.Empty, this.SelectRequest);
		}

		/// <summary>
		/// Only a confirmed answer sets Submit, and a declined answer leaves the state as it was.
		/// </summary>
		private void SelectRequest(bool flag)
		{
            if (flag)
            {
                GuildManager.State.PortalState = PortalState.Submit;
            }
		}
	}
}
