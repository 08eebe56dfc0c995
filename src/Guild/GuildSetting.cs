/*
 * Runs a guild settings screen made of four animated panels: the main settings view, a text input
 * view, a plan-type picker and a join-type picker. Moving between panels sets "IsHide" on the
 * outgoing animator and activates and plays "Show" on the incoming one. Update deactivates each
 * panel once its "Hide" state has finished, and deactivates this object when no panel is left
 * active. The edit and leave actions write to GuildManager.State, while Refresh reads
 * GuildManager.Data. Setup resets panel visibility and the master-only edit buttons before the
 * screen is used.
 */
using System;
using Nordatro.UI;
using UnityEngine;
using UnityEngine.UI;
using Model;

namespace Guild
{
	namespace UI
	{
		//----------------------------------------------------
		/// <summary>
		/// ギルド設定
		/// </summary>
		//----------------------------------------------------
		public class GuildSetting : MonoBehaviour
		{
			/// <summary>
			/// settingAnimator drives the main panel; the other three drive sub-panels that are
			/// shown one at a time in its place.
			/// </summary>
			[SerializeField] Animator	settingAnimator = null;
			[SerializeField] Animator	inputAnimator = null;
			[SerializeField] Animator	planTypeAnimator = null;
			[SerializeField] Animator	joinTypeAnimator = null;

			[SerializeField] Text		nameText = null;
			[SerializeField] Text		descriptionText = null;
			[SerializeField] Text		planText = null;
			[SerializeField] Text		joinText = null;
			[SerializeField] Text		inputHeader = null;
			[SerializeField] Text		formText = null;
			[SerializeField] UIInput	textInput = null;

			/// <summary>
			/// These four edit buttons are shown only when the viewer's role is master; see Setup.
			/// </summary>
			[SerializeField] Global.UI.ButtonEvent guildNameEdit = null;
			[SerializeField] Global.UI.ButtonEvent descriptionEdit = null;
			[SerializeField] Global.UI.ButtonEvent planTypeEdit = null;
			[SerializeField] Global.UI.ButtonEvent joinTypeEdit = null;

			/// <summary>
			/// Leaving takes two steps: leaveToggle shows first, and ToggleLeave swaps it for
			/// leaveButton, which calls OnLeave.
			/// </summary>
			[SerializeField] GameObject	leaveToggle = null;
			[SerializeField] GameObject	leaveButton = null;

			/// <summary>
			/// Set by EditGuildName or EditDescription and run by SubmitInput with the confirmed
			/// text. It is never cleared, so it holds the last field opened for editing.
			/// </summary>
			Action<string>	inputAction = null;

			public bool IsActive
			{
				get { return this.gameObject.activeSelf; }
			}

			public void SetActive( bool value )
			{
				this.gameObject.SetActive( value );
			}

			void Update()
			{
				// |= does not short-circuit, so all four CloseAnimator calls run and every
				// finished panel is deactivated in the same frame. opened ends true if any panel
				// object is still active.
				opened = false;
				opened |= this.CloseAnimator(settingAnimator);
				opened |= this.CloseAnimator(inputAnimator);
				opened |= this.CloseAnimator(planTypeAnimator);
				opened |= this.CloseAnimator(joinTypeAnimator);

				if (!opened)
				{
					// Deactivating this object also stops Update until something activates it
					// again.
					SetActive(false);
				}
			}

			/// <summary>
			/// Per-frame scratch values kept on the instance rather than as locals.
			/// </summary>
			AnimatorStateInfo	info;
			bool				opened;
			/// <summary>
			/// Deactivates the animator's object once its "Hide" state has played through. Returns
			/// whether the object is still active. Objects that are already inactive are skipped
			/// and report false.
			/// </summary>
			bool CloseAnimator( Animator animator )
			{
				if (animator.isActiveAndEnabled)
				{
					info = animator.GetCurrentAnimatorStateInfo(0);
					// Requiring the "Hide" state name means a panel that is showing or idle is
					// never deactivated, however far its animation has run.
					if (info.IsName("Hide") && 1f <= info.normalizedTime)
					{
						animator.gameObject.SetActive(false);
					}
				}
				return animator.gameObject.activeSelf;
			}

			/// <summary>
			/// Only sets the "IsHide" parameter; the object stays active until Update sees the
			/// finished "Hide" state. An inactive animator is skipped because it is already hidden.
			/// </summary>
			public void HideAnimator( Animator animator )
			{
				if (animator.isActiveAndEnabled)
				{
					animator.SetBool("IsHide", true);
				}
			}

			public void ShowAnimator( Animator animator )
			{
				// The object is activated first so that isActiveAndEnabled can become true.
				// Playing "Show" directly restarts the entry animation even if the panel was
				// part-way through hiding.
				animator.gameObject.SetActive(true);
				if (animator.isActiveAndEnabled)
				{
					animator.SetBool("IsHide", false);
					animator.Play("Show");
				}
			}

			//----------------------------------------------------
			// 設定画面設定
			//----------------------------------------------------
			public void Setup()
			{
				// Visibility is set instantly here, with no animation, so only the main panel is
				// open.
				settingAnimator.gameObject.SetActive(true);
				inputAnimator.gameObject.SetActive(false);
				joinTypeAnimator.gameObject.SetActive(false);
				planTypeAnimator.gameObject.SetActive(false);

				leaveToggle.SetActive(true);
				leaveButton.SetActive(false);

				MyGuild myGuild = GuildManager.Data.MyGuild;
				bool isMaster = myGuild.guild_user.guild_role.IsMaster();
				guildNameEdit.SetActive(isMaster);
				descriptionEdit.SetActive(isMaster);
				planTypeEdit.SetActive(isMaster);
				joinTypeEdit.SetActive(isMaster);

				// Fills the texts so the panel does not show values left over from an earlier
				// guild.
				Refresh();
			}

			public void Refresh()
			{
				// Reads GuildManager.Data, not the State values that the edit methods write.
				Model.Guild guild = GuildManager.Data.Guild;

				nameText.text = guild.name;
				descriptionText.text = guild.description;
				planText.text = GuildManager.Data.GetGuildPlanName(guild.plan_type);
				joinText.text = GuildManager.Data.GetGuildJoinName(guild.join_type);
			}

			//----------------------------------------------------
			// 項目編集（入力画面）
			//----------------------------------------------------
			/// <summary>変更イベント</summary>
			public void InputEvent()
			{
				// Copies the input value on every change; SubmitInput reads formText, not
				// textInput.
				formText.text = textInput.value;
			}

			/// <summary>入力決定</summary>
			public void SubmitInput()
			{
				if (inputAction != null)
				{
					// Before any text edit has been opened inputAction is null, and submitting
					// only returns to the main panel.
					inputAction(formText.text);
				}
				this.HideAnimator(inputAnimator);
				this.ShowAnimator(settingAnimator);
			}

			/// <summary>ギルド名編集画面に切り替え</summary>
			public void EditGuildName()
			{
				this.HideAnimator(settingAnimator);
				this.ShowAnimator(inputAnimator);

				Model.Guild guild = GuildManager.Data.Guild;

				// The display text and the input value both start from the current name, so the
				// form begins with it.
				formText.text		= guild.name;
				textInput.value		= guild.name;
				inputHeader.text	= "ギルド名を入力してください\n(最大12文字)";

				// The limit matches the 12-character maximum given in the header text.
				textInput.characterLimit = 12;

				// The new name reaches GuildManager.State only on submit, not while typing.
				inputAction = (text) =>
				{
					GuildManager.State.GuildName = text;
				};
			}

			/// <summary>ギルド説明文編集画面に切り替え</summary>
			public void EditDescription()
			{
				this.HideAnimator(settingAnimator);
				this.ShowAnimator(inputAnimator);

				Model.Guild guild = GuildManager.Data.Guild;

				formText.text		= guild.description;
				textInput.value		= guild.description;
				inputHeader.text	= "ギルド説明文を入力してください\n(最大100文字)";

				// The limit matches the 100-character maximum given in the header text.
				textInput.characterLimit = 100;

				inputAction = (text) =>
				{
					GuildManager.State.GuildDescription = text;
				};
			}

			/// <summary>ギルドプラン編集画面に切り替え</summary>
			public void EditPlanType()
			{
				this.HideAnimator(settingAnimator);
				this.ShowAnimator(planTypeAnimator);
			}

			/// <summary>ギルドプラン選択</summary>
			public void SelectPlanType( int type )
			{
				// The type comes from the UI button and is stored unchecked before the picker
				// hides.
				GuildManager.State.GuildPlanType = type;
				this.HideAnimator(planTypeAnimator);
				this.ShowAnimator(settingAnimator);
			}

			/// <summary>ギルド参加タイプ変更</summary>
			public void EditJoinType()
			{
				this.HideAnimator(settingAnimator);
				this.ShowAnimator(joinTypeAnimator);
			}

			/// <summary>ギルド参加タイプ選択</summary>
			public void SelectJoinType( int type )
			{
				GuildManager.State.GuildJoinType = type;
				this.HideAnimator(joinTypeAnimator);
				this.ShowAnimator(settingAnimator);
			}

			/// <summary>ギルド脱退トグル</summary>
			public void ToggleLeave()
			{
				leaveToggle.SetActive(false);
				leaveButton.SetActive(true);
			}

			/// <summary>ギルド脱退</summary>
			public void OnLeave()
			{
				MyGuild myGuild = GuildManager.Data.MyGuild;
				// There are three outcomes: a master with other members gets a notice with no
				// callback; a master who is the only member gets a warning that the guild will be
				// dissolved; anyone else gets a leave warning. The last two both go to
				// SelectLeave.
				if ( myGuild.guild_user.IsMaster() )
				{
					// The member count includes the master, so a Length of 1 means the master is
					// alone.
					if ( 1 < myGuild.guild_detail.guild_users.Length )
					{
						string	message = "ギルドマスターは脱退できません。\n脱退する場合、役職を別のメンバーに移してください。";
						Nordatro.SceneFront.TryShowConfirm( message, null );
					}
					else
					{
						string	message = "ギルドメンバーがいなくなるため、\nギルドを解散します。\n\n" +
										  "ギルドを解散すると、\nギルドエンブレムや役職、ログなど\n" +
										  "全ての記録が抹消されます。\nエンブレムに投資した魔石も\n戻りません。\n\n" +
										  "本当に解散しますか？";
						Nordatro.SceneFront.TryShowSelect( message, string.Empty, SelectLeave );
					}
				}
				else
				{
					string	message = "ギルドを脱退すると、\nギルド役職は解除され、\nエンブレムに投資した魔石は\n戻りません。\n\n本当に脱退しますか？";
					Nordatro.SceneFront.TryShowSelect( message, string.Empty, SelectLeave );
				}
			}

			void SelectLeave( bool flag )
			{
				if ( flag )
				{
					// A leave is requested by setting JoinGuildId to the player's own guild id; a
					// false answer changes nothing.
					GuildManager.State.JoinGuildId = GuildManager.State.MyGuildId;
				}
			}

			/// <summary>
			/// Backs out one level per call. An open sub-panel returns to the main panel and the
			/// call returns false; otherwise the main panel starts hiding and the call returns
			/// true. For example, with the plan picker open, the first call shows the settings
			/// panel and returns false, and the second call hides it and returns true.
			/// </summary>
			public bool Close()
			{
				if (inputAnimator.isActiveAndEnabled)
				{
					this.HideAnimator(inputAnimator);
					this.ShowAnimator(settingAnimator);
					return false;
				}

				if (planTypeAnimator.isActiveAndEnabled)
				{
					this.HideAnimator(planTypeAnimator);
					this.ShowAnimator(settingAnimator);
					return false;
				}

				if (joinTypeAnimator.isActiveAndEnabled)
				{
					this.HideAnimator(joinTypeAnimator);
					this.ShowAnimator(settingAnimator);
					return false;
				}

				if (settingAnimator.isActiveAndEnabled)
				{
					this.HideAnimator(settingAnimator);
					return true;
				}

				// No panel is open, so the screen counts as closed.
				return true;
			}
		}
	}
}
