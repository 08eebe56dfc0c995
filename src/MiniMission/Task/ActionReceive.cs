/*
 * Claims the reward of the mission whose id a list row stored in the shared state, as a node-graph
 * action that steps the Receive coroutine once per OnUpdate and ends when the coroutine finishes.
 * The coroutine sends the API request and preloads the reward artwork while waiting for the reply.
 * It then replaces the claimed mission with the server's new ones and updates the header
 * currencies. Finally it shows the reward popup or an error confirm and waits for it to close
 * before unloading the artwork.
 */
using UnityEngine;
using System.Collections;
using Model;

namespace MiniMission.Task
{
	public class ActionReceive : MiniMissionActionTask
	{
		private IEnumerator receive;

		protected override string info { get { return "Receive"; } }

		protected override void OnExecute()
		{
			Nordatro.SceneFront.TryShowLoading(true, true);

			receive = Receive();
		}

		protected override void OnUpdate()
		{
			if (receive != null && !receive.MoveNext())
				receive = null;

			if (receive == null)
			{
				EndAction();
			}
		}

		private IEnumerator Receive()
		{
			int id = MiniMissionManager.State.UserMiniMissionId;

			// Reset right away so later reads see 0; an unknown id ends the coroutine without
			// sending a request.
			MiniMissionManager.State.UserMiniMissionId = 0;

			var mission = MiniMissionManager.Data.FindUserMission(id);
			if (mission == null)
				yield break;

			ReceiveMiniMissionRewardResult result = null;
			ApiCall.ReceiveMiniMissionReward(mission.id,
				(ReceiveMiniMissionRewardResult res) => result = res);

			var asset = MiniMissionManager.Asset;

			// 演出素材を事前読み込み
			var loadReward = asset.LoadResultReward(mission.mini_mission.reward);
			while (loadReward.MoveNext()) yield return null;

			// 受け取り結果を待機
			while (result == null) yield return null;

			// 消した分を補充
			MiniMissionManager.Data.RemoveMiniMission(mission);
			MiniMissionManager.Data.AddUserMiniMissions(result.new_user_mini_missions);

			// ヘッダー表示の変更
			Menu.UserManager.diamond = result.diamond_amount;
			Menu.UserManager.ruby = result.ruby_amount;
			Menu.UserManager.emerald = result.emerald_amount;
			Menu.UserManager.medal = result.medal_amount;
			Menu.UserManager.platinum = result.platinum_amount;

			Nordatro.SceneFront.TryShowLoading(false, true);

			bool showReward = true;
			// Both the popup and the confirm call this on close; it ends the wait loop and shows
			// the loading overlay again.
			System.Action closeAction = () =>
				{
					showReward = false;

					Nordatro.SceneFront.TryShowLoading(true, true);
				};

			if (string.IsNullOrEmpty(result.error_message))
			{
				var front = MiniMissionManager.Front;
				front.SetActive(true);

				// 報酬演出
				front.RewardPopup.SetActive(true);
				front.RewardPopup.Show(mission, closeAction);

				while (showReward) yield return null;

				front.SetActive(false);
			}
			else
			{
				Nordatro.SceneFront.TryShowConfirm(result.error_message, closeAction);

				while (showReward) yield return null;
			}

			// 演出の素材読み込みを解除
			asset.UnloadResultReward();
		}
	}
}
