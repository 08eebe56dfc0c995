/*
 * Runs the guild creation dialog, which has a main panel and two picker panels, one for plan type
 * and one for join type, each with its own Animator. Setup makes only the main panel active,
 * copies the stored guild name from GuildManager.State into the input and the label, and calls
 * Refresh. Panels open and close through ShowAnimator and HideAnimator. Each frame, Update
 * switches off any panel whose Hide state has finished, and switches off the whole dialog once all
 * three panels are off. The typed name and each picker choice go into GuildManager.State before
 * Refresh redraws the labels and the submit button.
 */
namespace Guild.UI
{
	using Global.UI;
	using UnityEngine;
	using UnityEngine.UI;

	/// <summary>
	/// ギルド作成画面
	/// </summary>
	public class GuildCreate : MonoBehaviour
	{
		/// <summary>
		/// ギルドの作成アニメーター
		/// </summary>
		[SerializeField]
		private Animator createAnimator = null;

		/// <summary>
		/// プラン選択のアニメーター
		/// </summary>
		[SerializeField]
		private Animator planTypeAnimator = null;

		/// <summary>
		/// ジョイン選択のアニメーター
		/// </summary>
		[SerializeField]
		private Animator joinTypeAnimator = null;

		/// <summary>
		/// GuildNameInput copies this field's value into guildNameText and into
		/// GuildManager.State.GuildName.
		/// </summary>
		[SerializeField]
		private UIInput guildNameInput = null;

		/// <summary>
		/// When the name is empty, Refresh replaces this label's text with placeholder text drawn
		/// in grey.
		/// </summary>
		[SerializeField]
		private Text guildNameText = null;

		[SerializeField]
		private Text planTypeText = null;

		[SerializeField]
		private Text joinTypeText = null;

		[SerializeField]
		private ButtonEvent submitButton = null;

		/// <summary>
		/// Refresh puts this material on submitButton while no name is stored, and puts null on it
		/// otherwise.
		/// </summary>
		[SerializeField]
		private Material grayscale = null;

		/// <summary>
		/// アニメーターのステート情報
		/// </summary>
		private AnimatorStateInfo info;

		/// <summary>
		/// アニメーターの表示中フラグ
		/// </summary>
		private bool opened;

		public void SetActive( bool value )
		{
			this.gameObject.SetActive( value );

		}

		/// <summary>
		/// The bool |= operator evaluates its right side every time, so CloseAnimator runs for all
		/// three panels each frame and every finished panel is switched off in the same frame.
		/// </summary>
		void Update( )
		{
			// フラグクリア
			this.opened = false;

			this.opened |= this.CloseAnimator( this.createAnimator );
			this.opened |= this.CloseAnimator( this.planTypeAnimator );
			this.opened |= this.CloseAnimator( this.joinTypeAnimator );

			// When no panel is active, the dialog has finished closing, for example after OnCreate
			// or Close, so the root object is switched off too.
			if ( !this.opened )
			{
				this.SetActive( false );
			}
		}
		
		/// <summary>
		/// アニメーターの有効状態を確認して、非表示なら隠す。
		/// </summary>
		/// <param name="animator"></param>
		/// <returns></returns>
		bool CloseAnimator( Animator animator )
		{
			// アクティブなら
			if ( animator.isActiveAndEnabled )
			{
				// ステート情報を更新
				this.info = animator.GetCurrentAnimatorStateInfo( 0 );

				// 現在のアニメーションを確認 Hide / 前進し終わったら
				if ( info.IsName( "Hide" ) && 1f <= info.normalizedTime )
				{
					// 非表示にする
					animator.gameObject.SetActive( false );
				}
			}

			// アクティブ状態で返す
			return animator.gameObject.activeSelf;
		}

		/// <summary>
		/// アニメーターを引数に与えて、隠す設定を送る
		/// </summary>
		/// <param name="animator"></param>
		public void HideAnimator( Animator animator )
		{
			// A panel that is already inactive is skipped, so hiding a closed panel does nothing.
			if ( animator.isActiveAndEnabled )
			{
				animator.SetBool( "IsHide", true );
			}
		}

		/// <summary>
		/// アニメーターを引数に与えて、表示する設定を送る
		/// </summary>
		/// <param name="animator"></param>
		public void ShowAnimator( Animator animator )
		{
			// アクティブ状態にする
			animator.gameObject.SetActive( true );

			// The animator can still be disabled after SetActive(true), for example when a parent
			// is inactive, and then no parameters are sent.
			if ( animator.isActiveAndEnabled )
			{
				animator.SetBool( "IsHide", false );
				// IsHide is cleared and Show is played directly, so the open animation restarts
				// even on a panel that was partway through hiding.
				animator.Play( "Show" );
			}
		}

		/// <summary>
		/// Call this before showing the dialog: only the main panel starts active, and the pickers
		/// start off.
		/// </summary>
		public void Setup( )
		{
			this.createAnimator.gameObject.SetActive( true );
			this.planTypeAnimator.gameObject.SetActive( false );
			this.joinTypeAnimator.gameObject.SetActive( false );

			this.guildNameInput.value = GuildManager.State.GuildName;
			this.guildNameText.text = this.guildNameInput.value;

			this.Refresh( );
		}

		/// <summary>
		/// Redraws the labels from GuildManager.State, looking up the plan and join names by id in
		/// GuildManager.Data.
		/// </summary>
		public void Refresh( )
		{
			int planType = GuildManager.State.GuildPlanType;
			int joinType = GuildManager.State.GuildJoinType;

			this.planTypeText.text = GuildManager.Data.GetGuildPlanName( planType );
			this.joinTypeText.text = GuildManager.Data.GetGuildJoinName( joinType );

			// An empty label gets placeholder text in grey (127,127,127), and a typed name is
			// drawn in a dark colour (65,28,28).
			if ( string.IsNullOrEmpty( this.guildNameText.text ) )
			{
				this.guildNameText.text = "ギルド名入力(12文字以内)";
				this.guildNameText.color = new Color32( 127, 127, 127, 255 );
			}
			else
			{
				this.guildNameText.color = new Color32( 65, 28, 28, 255 );
			}

			// The stored name is tested rather than the label, because the label may now hold the
			// placeholder. An empty name gives the grayscale material with taboo true, and any
			// name gives a null material with taboo false.
			bool flag = string.IsNullOrEmpty( GuildManager.State.GuildName );

			this.submitButton.SetMaterial( !flag ? (Material) null : this.grayscale );
			this.submitButton.SetTaboo( flag );
		}
		
		/// <summary>
		/// The name is written to the label and to the shared state before Refresh runs, so the
		/// submit button follows what was typed.
		/// </summary>
		public void GuildNameInput( )
		{
			this.guildNameText.text = this.guildNameInput.value;
			GuildManager.State.GuildName = this.guildNameInput.value;

			this.Refresh( );
		}

		/// <summary>
		/// Opens the plan picker and starts hiding the main panel, and Update switches the main
		/// panel off when its Hide state ends.
		/// </summary>
		public void ShowPlanType( )
		{
			this.ShowAnimator( this.planTypeAnimator );
			this.HideAnimator( this.createAnimator );
		}

		/// <summary>
		/// The type is stored without a range check, and its label comes from GetGuildPlanName.
		/// </summary>
		public void SelectPlanType( int type )
		{
			this.HideAnimator( this.planTypeAnimator );
			this.ShowAnimator( this.createAnimator );

			GuildManager.State.GuildPlanType = type;

			this.Refresh( );
		}

		public void ShowJoinType( )
		{
			this.ShowAnimator( this.joinTypeAnimator );
			this.HideAnimator( this.createAnimator );
		}

		public void SelectJoinType( int type )
		{
			this.HideAnimator( this.joinTypeAnimator );
			this.ShowAnimator( this.createAnimator );

			GuildManager.State.GuildJoinType = type;

			this.Refresh( );
		}

		/// <summary>
		/// Sets PortalState to Submit and hides every panel, and Update then switches off the
		/// dialog once their Hide states end.
		/// </summary>
		public void OnCreate( )
		{
			GuildManager.State.PortalState = PortalState.Submit;

			this.AllClose( );
		}

		private void AllClose( )
		{
			this.HideAnimator( this.planTypeAnimator );
			this.HideAnimator( this.joinTypeAnimator );
			this.HideAnimator( this.createAnimator );
		}


		/// <summary>
		/// Handles going back. It returns false when it only closed a picker and reopened the main
		/// panel. Otherwise it returns true, even while the main panel's Hide animation is still
		/// running.
		/// </summary>
		public bool Close( )
		{
            // プラン選択中なら、こっちを閉じる
            if ( this.planTypeAnimator.isActiveAndEnabled )
            {
                this.HideAnimator( this.planTypeAnimator );
                this.ShowAnimator( this.createAnimator );
                return false;
            }

            // ジョイン選択中なら、こっちを閉じる
            if ( this.joinTypeAnimator.isActiveAndEnabled )
            {
                this.HideAnimator( this.joinTypeAnimator );
                this.ShowAnimator( this.createAnimator );
                return false;
            }

            // ギルド作成開いているなら、閉じる
            if ( createAnimator.isActiveAndEnabled )
			{
                HideAnimator( createAnimator );
			}

            // 何も表示されていない
            return true;
        }
	}
}
