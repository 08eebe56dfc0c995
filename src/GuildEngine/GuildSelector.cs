/*
 * Handles a click on one option in the guild type selection list. The option's label is mapped
 * back to its id and written to the screens that display it, and control returns to whichever
 * screen opened the list. When the list was opened to change the viewer's own guild, the choice is
 * also saved through the API before moving to the master command screen.
 */
using System.Linq;
using AssetLoad;
using Nordatro;
using Menu;
using UnityEngine;
using Global.AssetDownload;

namespace GuildEngine {
	public class GuildSelector : MonoBehaviour {
		[SerializeField] private UILabel typeName;
		[SerializeField] private UIDragCamera dragCamera;
		public void Setup (string name) {
			this.typeName.text = name;
		}
		public void SetupCamera (UIDraggableCamera draggableCamera) {
			dragCamera.draggableCamera = draggableCamera;
		}

		private void OnClick () {
			SingletonMonoBehaviour<GuildSceneManager>.TryAction(delegate (GuildSceneManager manager) {
				// Only the id for the active selection type is filled in; the other stays 0 and is
				// not sent, because the API branch below also chooses by type.
				int planId = 0;
				int joinType = 0;
				switch (manager.LaunchTypeSelectUI.Type) {
				case GuildLaunchTypeSelectUI.SelectType.JoinType:
					// Reverse lookup from the displayed text to its key. First takes the earliest
					// entry when two ids share a label, and throws if no entry matches the text.
					joinType = SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.joinSystemList.Where(x => x.Value == this.typeName.text).First().Key;
					manager.LaunchUI.SetJoinSystemLabel(this.typeName.text);
					manager.SearchUI.SetJoinSystemLabel(this.typeName.text);
					break;
				case GuildLaunchTypeSelectUI.SelectType.PlanType:
					planId = SingletonMonoBehaviour<GuildSceneManager>.Instance.LaunchTypeSelectUI.typeList.Where(x => x.Value == this.typeName.text).First().Key;
					manager.LaunchUI.SetTypeLabel(this.typeName.text);
					manager.SearchUI.SetTypeLabel(this.typeName.text);
					manager.WaitingInviteUI.SetTypeLabel(this.typeName.text);
					break;
				}
				// The current state shows which screen opened the list, and the matching event
				// sends control back to it.
				if (manager.IsSearchTypeSelect) {
					manager.SendEvent(GuildSceneManager.SceneSendKey.Search);
				} else if (manager.IsLaunchTypeSelect) {
					manager.SendEvent(GuildSceneManager.SceneSendKey.Launch);
				} else if (manager.IsWaitingTypeSelect) {
					manager.SendEvent(GuildSceneManager.SceneSendKey.WaitingInvite);
				} else if (manager.IsGuildTypeSelect) {
					// The loading overlay stays up until the API callback. That callback replaces
					// UserManager.Guild with the server's guild, then hides the overlay and
					// changes screen.
					SceneFront.TryShowLoading(true, true);
					if (manager.LaunchTypeSelectUI.Type == GuildLaunchTypeSelectUI.SelectType.PlanType) {
						ApiCall.UpdateGuildPlanType(UserManager.Guild.id, planId, delegate (Model.GuildUpdateResult result) {
							UserManager.Guild = result.guild;
							SceneFront.TryShowLoading(false, true);
							manager.SendEvent(GuildSceneManager.SceneSendKey.MasterCommand);
						});
					} else {
						ApiCall.UpdateGuildJoinType(UserManager.Guild.id, joinType, delegate (Model.GuildUpdateResult result) {
							UserManager.Guild = result.guild;
							SceneFront.TryShowLoading(false, true);
							manager.SendEvent(GuildSceneManager.SceneSendKey.MasterCommand);
						});
					}
				}
			});
		}
	}
}
