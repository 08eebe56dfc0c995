/*
 * Drives the headquarters menu: RootActive shows or hides the panel, and each button sends one
 * scene event to GuildSceneManager for the ranking, champion, champion ranking or champion history
 * state.
 */
using UnityEngine;

namespace GuildEngine
{
	public class GuildHeadQuaterUI : MonoBehaviour 
	{
		[SerializeField]
		private GameObject rootObject;

		public void RootActive(bool value)
		{
			rootObject.SetActive(value);
		}

		public void OnRankingButton()
		{
			GuildSceneManager.Instance.SendEvent(GuildSceneManager.SceneSendKey.Ranking);
		}

		public void OnChampionButton()
		{
			GuildSceneManager.Instance.SendEvent(GuildSceneManager.SceneSendKey.Champion);
		}

		public void OnChampionRankingButton()
		{
			GuildSceneManager.Instance.SendEvent(GuildSceneManager.SceneSendKey.ChampionRanking);
		}

		public void OnChampionHistoryButton()
		{
			GuildSceneManager.Instance.SendEvent(GuildSceneManager.SceneSendKey.ChampionHistory);
		}
	}
}
