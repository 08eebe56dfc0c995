/*
 * Draws one role row with its name, description and an assign button. The button image uses
 * buttonSprites[1] for a role where IsMemberRemove is true and buttonSprites[0] otherwise. Only a
 * master can see the button on the master role, while a master or sub-master can see it on any
 * other role. OnRoleSet stores the role id in GuildManager.State.
 */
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
		/// 役職ランキングのアイテム
		/// </summary>
		//----------------------------------------------------
		public class RoleItem : MonoBehaviour
		{
			[SerializeField] Text			roleName	= null;
			[SerializeField] Text			description	= null;
			[SerializeField] Global.UI.ButtonEvent	button		= null;
			[SerializeField] UIDragRect		drag		= null;
			[SerializeField] Sprite[]		buttonSprites	= null;

			int roleId;

			public void Setup( Guild_Role role, UIScrollRect scroll )
			{
				roleId					= role.id;

				// Dragging on the row scrolls the list.
				drag.uiScrollRect		= scroll;
				roleName.text			= role.name;
				description.text		= role.description;

				Guild_Role	myRole		= GuildManager.Data.MyGuild.guild_user.guild_role;

				// 役職ボタンの設定
				button.SetImage( ( !role.IsMemberRemove() ) ? this.buttonSprites[0] : this.buttonSprites[1], true );
				if ( role.IsMaster() )
				{
					this.button.SetActive( myRole.IsMaster() );
				}
				else
				{
					this.button.SetActive( myRole.IsMaster() || myRole.IsSubMaster() );
				}
			}

			public void OnRoleSet()
			{
				// Records the chosen role in GuildManager.State.
				GuildManager.State.RoleId = roleId;
			}
		}
	}
}
