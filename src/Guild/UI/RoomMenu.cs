/*
 * Shows the guild room's pop-up menu and sets the lock state and grey material of the recruit and
 * request buttons from the player's guild role and the guild's auto-join setting. It closes by
 * playing a hide animation before switching itself off. Every button handler goes through
 * SetState, which records the chosen room state on GuildManager and then requests the close.
 * Update watches the Animator and deactivates the object once the Hide state has played to its
 * end.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Guild.UI
{
	public class RoomMenu : MonoBehaviour
	{
		[SerializeField]
		Animator animator = null;

		[SerializeField]
		RawImage logoImage = null;

		[SerializeField]
		Global.UI.ButtonEvent emblemButton = null;

		[SerializeField]
		Global.UI.ButtonEvent memberButton = null;

		[SerializeField]
		Global.UI.ButtonEvent recruitButton = null;

		[SerializeField]
		Global.UI.ButtonEvent requestButton = null;

		[SerializeField]
		Global.UI.ButtonEvent settingButton = null;

		[SerializeField]
		Material grayscale = null;

		AnimatorStateInfo info;

		public void SetActive(bool value)
		{
			gameObject.SetActive(value);
		}

		public void Show()
		{
			// The object is activated before the emblem texture is assigned and sized.
			SetActive(true);
			logoImage.texture = GuildManager.Asset.EmblemMenu;
			logoImage.SetNativeSize();

			var role = GuildManager.Data.MyGuild.guild_user.guild_role;
			// Only masters and sub-masters get an unlocked recruit button. For them, the request
			// button is still locked and greyed while the guild has auto-join on.
			if (role.IsMaster() || role.IsSubMaster())
			{
				recruitButton.SetTaboo(false);
				recruitButton.SetMaterial(null);

				Model.Guild guild = GuildManager.Data.MyGuild.guild_detail.guild;
				requestButton.SetTaboo(guild.IsAutoJoin());
				requestButton.SetMaterial(guild.IsAutoJoin() ? grayscale : null);
			}
			else
			{
				recruitButton.SetTaboo(true);
				recruitButton.SetMaterial(grayscale);

				requestButton.SetTaboo(true);
				requestButton.SetMaterial(grayscale);
			}
		}

		void Update()
		{
			// This does nothing until OnClose has set IsHide. normalizedTime reaches 1 when the
			// Hide state finishes its first play, and the menu is deactivated at that point.
			if (!animator.isActiveAndEnabled || !animator.GetBool("IsHide"))
				return;

			info = animator.GetCurrentAnimatorStateInfo(0);

			if (!info.IsName("Hide") || 1f > info.normalizedTime)
				return;

			SetActive(false);
		}

		public void OnClose()
		{
			// Repeated close requests during the hide animation are ignored.
			if (animator.GetBool("IsHide"))
				return;

			animator.SetBool("IsHide", true);
		}

		void SetState(RoomState state)
		{
			// The state is written only on the first press. Once IsHide is set, later presses
			// during the hide animation close nothing new and leave the chosen state as it was.
			if (!animator.GetBool("IsHide"))
				GuildManager.State.RoomState = state;

			OnClose();
		}

		#region Button

		public void OnEmblem()
		{
			SetState(RoomState.Emblem);
		}

		public void OnGuardian()
		{
			// Guardian, ranking, shop and push all set the room state to None and then close the
			// menu.
			SetState(RoomState.None);
		}

		public void OnMember()
		{
			SetState(RoomState.Member);
		}

		public void OnRequest()
		{
			SetState(RoomState.Request);
		}

		public void OnSetting()
		{
			SetState(RoomState.Setting);
		}

		public void OnRecruit()
		{
			SetState(RoomState.Recruit);
		}

		public void OnRanking()
		{
			SetState(RoomState.None);
		}

		public void OnShop()
		{
			SetState(RoomState.None);
		}

		public void OnPush()
		{
			SetState(RoomState.None);
		}

		#endregion Button
	}
}
