/*
 * Runs the guild search dialog, which has a search panel plus plan-type and join-type pickers,
 * each with an Animator. Setup makes only the search panel active, fills the name input and label
 * from GuildManager.State, and calls Refresh to draw the plan and join labels. Name edits and
 * picker choices go straight into GuildManager.State. OnRecommend and OnCondition record which
 * search mode was chosen and then hide every panel. Update switches off each panel whose Hide
 * state has finished, and then the dialog itself once all three are off.
 */
namespace Guild.UI
{
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ギルド検索の条件設定画面
	/// </summary>
	public class GuildSearch : MonoBehaviour
	{
		[SerializeField]
		private Animator searchAnimator = null;

		[SerializeField]
		private Animator planTypeAnimator = null;

		[SerializeField]
		private Animator joinTypeAnimator = null;

		[SerializeField]
		private UIInput guildNameInput = null;

		[SerializeField]
		private Text guildNameText = null;

		[SerializeField]
		private Text planTypeText = null;

		[SerializeField]
		private Text joinTypeText = null;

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
		/// The bool |= operator evaluates every call, so all three panels are checked each frame.
		/// </summary>
		void Update()
		{
			// フラグクリア
			this.opened = false;

			this.opened |= this.CloseAnimator(this.searchAnimator);
			this.opened |= this.CloseAnimator(this.planTypeAnimator);
			this.opened |= this.CloseAnimator(this.joinTypeAnimator);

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

		/// <summary>
		/// アニメーターを引数に与えて、隠す設定を送る
		/// </summary>
		/// <param name="animator"></param>
		public void HideAnimator(Animator animator)
		{
			// Inactive panels are skipped, so AllClose can hide all three panels whichever ones
			// are open.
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

		/// <summary>
		/// Call this before showing the dialog, because only the search panel starts active.
		/// </summary>
		public void Setup()
		{
			this.searchAnimator.gameObject.SetActive(true);
			this.planTypeAnimator.gameObject.SetActive(false);
			this.joinTypeAnimator.gameObject.SetActive(false);

			this.guildNameInput.value = GuildManager.State.GuildName;
			this.guildNameText.text = this.guildNameInput.value;

			this.Refresh();
		}

		/// <summary>
		/// Redraws only the plan and join labels. The name label is set directly by Setup and
		/// GuildNameInput.
		/// </summary>
		public void Refresh()
		{
			int planType = GuildManager.State.GuildPlanType;
			int joinType = GuildManager.State.GuildJoinType;

			this.planTypeText.text = GuildManager.Data.GetGuildPlanName(planType);
			this.joinTypeText.text = GuildManager.Data.GetGuildJoinName(joinType);

		}

		/// <summary>
		/// Refresh does not read the name, so it is not called here.
		/// </summary>
		public void GuildNameInput()
		{
			this.guildNameText.text = this.guildNameInput.value;
			GuildManager.State.GuildName = this.guildNameInput.value;
		}

		public void ShowPlanType()
		{
			this.ShowAnimator(this.planTypeAnimator);
			this.HideAnimator( this.searchAnimator );
		}

		/// <summary>
		/// The type is stored without a range check, and its label comes from GetGuildPlanName.
		/// </summary>
		public void SelectPlanType(int type)
		{
			this.HideAnimator(this.planTypeAnimator);
			this.ShowAnimator(this.searchAnimator);

			GuildManager.State.GuildPlanType = type;

			this.Refresh();
		}

		public void ShowJoinType()
		{
			this.ShowAnimator(this.joinTypeAnimator);
			this.HideAnimator(this.searchAnimator);
		}

		public void SelectJoinType(int type)
		{
			this.HideAnimator(this.joinTypeAnimator);
			this.ShowAnimator(this.searchAnimator);

			GuildManager.State.GuildJoinType = type;

			this.Refresh();
		}

		/// <summary>
		/// Records the search mode and hides every panel. The stored name, plan and join values
		/// stay in State.
		/// </summary>
		public void OnRecommend()
		{
			GuildManager.State.GuildSearch = GuildSearchState.Recommend;
			this.AllClose();
		}

		/// <summary>
		/// Works like OnRecommend, but records the Condition mode, which uses the values chosen in
		/// this dialog.
		/// </summary>
		public void OnCondition()
		{
			GuildManager.State.GuildSearch = GuildSearchState.Condition;
			this.AllClose();
		}

		private void AllClose()
		{
			this.HideAnimator(this.planTypeAnimator);
			this.HideAnimator(this.joinTypeAnimator);
			this.HideAnimator(this.searchAnimator);
		}
		
		/// <summary>
		/// Handles going back. If a picker is open, it closes the picker, reopens the search panel
		/// and returns false. Otherwise it starts hiding the search panel and returns true.
		/// </summary>
		public bool Close()
		{
            // プラン選択中なら、こっちを閉じる
            if ( this.planTypeAnimator.isActiveAndEnabled )
            {
                this.HideAnimator( this.planTypeAnimator );
                this.ShowAnimator( this.searchAnimator );
                return false;
            }

            // ジョイン選択中なら、こっちを閉じる
            if ( this.joinTypeAnimator.isActiveAndEnabled )
            {
                this.HideAnimator( this.joinTypeAnimator );
                this.ShowAnimator( this.searchAnimator );
                return false;
            }

            // 検索画面を開いているなら、閉じる
            if ( this.searchAnimator.isActiveAndEnabled )
			{
                this.HideAnimator(this.searchAnimator);
			}

            // 何も表示されていない
            return true;
        }
    }
}
