/*
 * Backs the quest menu panel. Its handlers send home-state or scene events for quests, PvP,
 * ranking, multi entry and missions. Setters called from outside gray out buttons, swap the PvP
 * sprite, show the PvP countdown and show the current champion, whose user id OnChampionStatus
 * later uses to open a status screen.
 */
using UnityEngine;
using UnityEngine.UI;
using Global.UI;

namespace HomeEngine.UI
{
	public class QuestMenu : MonoBehaviour
	{
		[SerializeField]
		Animator		animator	= null;
		[SerializeField]
		Image			pvpEntry	= null;
		[SerializeField]
		ButtonEvent		pvpButton	= null;
		[SerializeField]
		GameObject		pvpEvent	= null;
		[SerializeField]
		Text			nextTime	= null;
		[SerializeField]
		Text			championName= null;
		[SerializeField]
		RawImage		championImage= null;
		[SerializeField]
		GameObject		hideFigure	= null;
		[SerializeField]
		Image			multiImage= null;
		[SerializeField]
		ButtonEvent		multiButton= null;

		[SerializeField]
		Material		grayMaterial = null;
		[SerializeField]
		Sprite[]		pvpSprites	= null;

		/// <summary>
		/// A value of 0 means no champion is shown, and OnChampionStatus then does nothing.
		/// </summary>
		int championUserId = 0;

		public Animator Animator
		{
			get{return animator;}
		}

		public void OnQuestSelect()
		{
			HomeScene.State.SendEvent(Task.HomeSendKey.QuestSelect);
		}

		public void OnPVPEntry()
		{
			Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.AreaBattle);
		}

		public void OnRanking()
		{
			// The open state is set before the AreaBattle event is sent, so that scene opens on
			// the total ranking.
			AreaBattle.AreaBattleManager.SetOpenState(AreaBattle.OpenState.TotalRanking , null);
			Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.AreaBattle);
		}

		public void OnMultiEntry()
		{
			var front = Nordatro.SingletonMonoBehaviour<Nordatro.SceneFront>.Instance;
			// Unity's object bool check skips the popup when the SceneFront instance is missing or
			// destroyed; the MultiEntry event is sent either way.
			if (front)
			{
				front.PopupTutorial.Show(Nordatro.PopupTutorial.Type.tutorial_popup_multi);
			}
			HomeScene.State.SendEvent(Task.HomeSendKey.MultiEntry);
		}

		public void OnMission()
		{
			Nordatro.SceneManager.TrySendEvent(Nordatro.SceneSendKey.Mission);
		}

		public void EnableEventQuest(bool value)
		{
			multiButton.SetTaboo(!value);
			// A null material returns the Image to its default UI material; grayMaterial marks the
			// blocked state alongside SetTaboo.
			multiImage.material = value ? null : grayMaterial;
		}

		public void EnablePVPEntry(bool value)
		{
			pvpButton.SetTaboo(!value);
			pvpEntry.material = value ? null : grayMaterial;
		}

		public void ClosePVPEntry(bool value)
		{
			// Index 1 is used when closed and index 0 otherwise, so pvpSprites needs at least two
			// entries.
			pvpEntry.sprite = value ? pvpSprites[1] : pvpSprites[0];
		}

		public void EnablePVPEvent(bool value)
		{
			pvpEvent.SetActive(value);
		}

		public void SetPvPNextTime(int time)
		{
			// time is a count of seconds; for example, 3725 becomes 1 hour, 2 minutes and 5
			// seconds before formatting.
			var timeSpan = new System.TimeSpan(0, 0, time);
			this.nextTime.text = timeSpan.ToStringView();
		}

		public void SetChampion(Model.Champion champion, Texture2D texture)
		{
			// Both champion and texture are needed. If either is null, the figure placeholder, a
			// fixed masked name and id 0 are used instead.
			if(champion != null && texture != null)
			{
				hideFigure.SetActive(false);
				championImage.gameObject.SetActive(true);
				championImage.texture = texture;
				championImage.SetNativeSize();
				this.championName.text = champion.name;
				this.championUserId = champion.user_id;
			}
			else
			{
				hideFigure.SetActive(true);
				championImage.gameObject.SetActive(false);
				championImage.texture = null;
				this.championName.text = "＊＊＊＊＊＊";
				this.championUserId = 0;
			}
		}

		public void OnChampionStatus()
		{
			if(this.championUserId == 0)
			{
				return;
			}

			var statusSceneManager = Nordatro.SingletonMonoBehaviour<StatusEngine.StatusSceneManager>.Instance;
			if(statusSceneManager != null)
			{
				// The player's own id opens their own status screen; any other id opens that
				// user's status.
				if(championUserId == Menu.UserManager.userId)
				{
					statusSceneManager.StartStatus();
				}
				else
				{
					statusSceneManager.StartOtherStatus(championUserId);
				}
			}
		}
	}
}
