/*
 * Empty defence-weapon slot: a click asks the server to clear the weapon at the position selected
 * in DefenseWeaponUI for the player's guild, then sends the DefenseWeapon scene event so the slots
 * are rebuilt.
 */
using UnityEngine;
using Model;
using Menu;
using Nordatro;

namespace GuildEngine
{
	public class GuildEmptyWeapon : MonoBehaviour
	{
		[SerializeField]
		UIDragCamera dragCamera;

		public void SetupCamera(UIDraggableCamera draggableCamera)
		{
			dragCamera.draggableCamera = draggableCamera;
		}

		void OnClick()
		{
			ApiCall.RemoveGuildDefenseUserWeapons(UserManager.Guild.id,
			                                    SingletonMonoBehaviour<GuildSceneManager>.Instance.DefenseWeaponUI.SelectedPosition,
			                                    (GuildResult v) =>
			                                    {
				GuildSceneManager manager = SingletonMonoBehaviour<GuildSceneManager>.Instance;
				manager.SendEvent(GuildSceneManager.SceneSendKey.DefenseWeapon);
			});

		}
	}
}
